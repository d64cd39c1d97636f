using UnityEngine;

/// <summary>
/// Breaking the block scatters goldCount coins upward.
/// </summary>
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
                ShootObject object_ = obj.GetComponent<ShootObject>();
                if (object_ != null)
                {
                    // The x spread of ±0.3 fans the coins slightly before normalising.
                    Vector3 shootDir = new Vector3(Random.Range(-0.3f, 0.3f), 1, 0);
                    object_.Shoot(shootDir.normalized, 5f, 0.7f);
                }
                // This runs even when object_ is null.
                GameManager.Instance.AddCoinObject(object_);
            }
        }
        AudioManager.Instance.PlaySFX("get_coin");
    }

    public override void CollisionParticle()
    {
    }
}
