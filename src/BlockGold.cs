/*
 * On destruction, pulls up to goldCount Coin objects from the pool and launches each roughly
 * upward before handing it to GameManager.
 */
using UnityEngine;

public class BlockGold : Block
{
    public int goldCount = 3;

    public override void DisableAction()
    {
        for (int i = 0; i < goldCount; i++)
        {
            GameObject obj;
            if(ObjectPoolManager.TryGetNextObject("Coin", transform.position, Quaternion.identity, out obj))
            {
                ShootObject coin = obj.GetComponent<ShootObject>();
                if (coin != null)
                {
                    // An x in -0.3..0.3 against a y of 1 tilts each coin at most about 17 degrees
                    // from vertical after normalizing.
                    Vector3 shootDir = new Vector3(Random.Range(-0.3f, 0.3f), 1, 0);
                    coin.Shoot(shootDir.normalized, 5f, 0.7f);
                }
                // This runs even when coin is null.
                GameManager.Instance.AddCoinObject(coin);
            }
        }
        // The coin sound plays once, even if the pool returned no coins.
        AudioManager.Instance.PlaySFX("get_coin");
    }

    public override void CollisionParticle()
    {
    }
}
