/*
 * Tests the block scripts inside a loaded game. The helpers take the first party ball, read how
 * many particles a named system has emitted, list the components in a named object pool, and place
 * a pooled block on a grid cell while marking that cell in the BlockManager. The tests hit blocks
 * with that ball or with a NecroBall. They check hit counts, sprites, sounds, particle counts, the
 * shake, grid occupancy, and what the bomb, gold, launcher, radial fire and teleport blocks spawn.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class BlockTests : World
{
    static GameObject Ball()
    {
        return GameManager.Instance.ballShoot.balls[0].gameObject;
    }

    static int Emitted(string particle)
    {
        // The single particle system with that name; Single throws if there is none or more than
        // one.
        return ParticleManager.Instance.particleList.Single(p => p.name == particle).emitted;
    }

    static T[] Live<T>(string pool) where T : Component
    {
        return ObjectPoolManager.Instance.objectPoolTable[pool].GetComponentsInChildren<T>();
    }

    static Block Place(BlockType type, int x, int y)
    {
        // Marks the grid cell too, so that CheckTileIsHave agrees with the block's posX and posY.
        Block block = Pooled(type.ToString(), BlockManager.Instance.GetPositionTile(x, y)).GetComponent<Block>();
        block.posX = x;
        block.posY = y;
        block.myBlockType = type;
        BlockManager.Instance.EnableBlockType(x, y, type);
        return block;
    }

    [Fact]
    public void HitsDamageShakeAndBreakBlocksAndNecroBallBreaksAny()
    {
        LoadGame();
        BlockManager grid = BlockManager.Instance;
        Block block = grid.spawnList.Select(o => o.GetComponent<Block>()).Single(b => b.myBlockType == BlockType.BLOCK3);
        SpriteRenderer look = block.GetComponentInChildren<SpriteRenderer>();
        Run(0.7f);

        // The first hit counts 1, shows sprites[2], plays the hit sound and emits 6 particles.
        Hit(Ball(), block.gameObject);
        Assert.Equal(1, block.collisionCount);
        Assert.Same(block.sprites[2], look.sprite);
        Assert.Equal("block_hit", LastSound());
        Assert.Equal(6, Emitted("blockHit"));
        // The shake moves the sprite off zero and has settled back by 0.4 s.
        Run(0.1f);
        Assert.NotEqual(Vector3.zero, look.transform.localPosition);
        Run(0.3f);
        Assert.Equal(Vector3.zero, look.transform.localPosition);

        Hit(Ball(), block.gameObject);
        Assert.Same(block.sprites[0], look.sprite);
        // The third hit breaks it: it is deactivated, removed from spawnList, its cell is freed,
        // and 10 break particles are emitted.
        Hit(Ball(), block.gameObject);
        Assert.False(block.gameObject.activeSelf);
        Assert.DoesNotContain(block.gameObject, grid.spawnList);
        Assert.False(grid.CheckTileIsHave(block.posX, block.posY));
        Assert.Equal("block_break", LastSound());
        Assert.Equal(10, Emitted("blockBreak"));

        Block wall = Place(BlockType.INVINCIBLE, 0, 1);
        // The invincible type survives the hit without raising collisionCount.
        Hit(Ball(), wall.gameObject);
        Assert.True(wall.gameObject.activeSelf);
        Assert.Equal(0, wall.collisionCount);
        Assert.Equal("block_invincible_hit", LastSound());

        // The flag is set on purpose: the NecroBall breaks the block even so.
        wall.isInvincible = true;
        GameObject necro = Scenes.New("NecroBall", null, typeof(NecroBall), typeof(CircleCollider2D));
        Hit(necro, wall.gameObject);
        Assert.False(wall.gameObject.activeSelf);
        Assert.False(grid.CheckTileIsHave(0, 1));
    }

    [Fact]
    public void FiveHitBlockStepsOneSpriteClampedAtZeroAndBreaksOnTheFifthHit()
    {
        LoadGame();
        Block block = Place(BlockType.BLOCK5, 0, 1);
        // Trimming while disabled means re-enabling sets the first sprite from the three left,
        // sprites[2].
        block.gameObject.SetActive(false);
        block.sprites = block.sprites.Take(3).ToArray();
        block.gameObject.SetActive(true);
        SpriteRenderer look = block.GetComponentInChildren<SpriteRenderer>();
        Assert.Same(block.sprites[2], look.sprite);

        // Each hit steps one sprite down, to 1 and then 0, where it stays.
        foreach (int step in new[] { 1, 0, 0, 0 })
        {
            Hit(Ball(), block.gameObject);
            Assert.Same(block.sprites[step], look.sprite);
        }
        Assert.True(block.gameObject.activeSelf);
        Hit(Ball(), block.gameObject);
        Assert.False(block.gameObject.activeSelf);
        Assert.False(BlockManager.Instance.CheckTileIsHave(0, 1));
    }

    [Fact]
    public void BombGoldLauncherAndRadialFireBlocksDoTheirSpecialActs()
    {
        LoadGame();
        BlockManager grid = BlockManager.Instance;
        Block bomb = Place(BlockType.BOMB, 0, 0);
        Hit(Ball(), bomb.gameObject);
        Assert.False(bomb.gameObject.activeSelf);
        GameObject blast = GameObject.Find("BombExplosion(Clone)");
        // The blast appears 0.25 above the bomb.
        Assert.Equal(bomb.transform.position + new Vector3(0, 0.25f), blast.transform.position);
        Block near = grid.spawnList[0].GetComponent<Block>();
        Block guarded = Place(BlockType.BLOCK1, 4, 0);
        guarded.isInvincible = true;
        // The blast breaks a normal block but spares one flagged invincible.
        Touch(blast, near.gameObject);
        Touch(blast, guarded.gameObject);
        Assert.False(near.gameObject.activeSelf);
        Assert.True(guarded.gameObject.activeSelf);
        Run(0.15f);
        // The blast's collider is off by 0.15 s.
        Assert.False(blast.GetComponent<Collider2D>().enabled);

        Block gold = grid.spawnList.Single(o => o.name.StartsWith("GOLD")).GetComponent<Block>();
        Hit(Ball(), gold.gameObject);
        Assert.Contains(AudioManager.Instance.sfxSource.played, c => c.name == "get_coin");
        ShootObject[] coins = Live<ShootObject>("Coin");
        Assert.Equal(3, coins.Length);
        // The x spread of at most 0.3 keeps every coin within 17 degrees of straight up.
        Assert.All(coins, c => Assert.True(c.rigidbody2D.velocity.y > 4.7f));

        // Past the FireReady that each pooled launcher's first OnEnable left pending at 1 s.
        Run(1f);
        Place(BlockType.LAUNCHER, 5, 1);
        // The first shot comes between 1.2 and 1.5 s after placing: straight down at speed 5,
        // scale 0.6.
        Run(1.2f);
        Assert.Empty(Live<BlockFireBall>("BlockFireObj"));
        Run(0.3f);
        BlockFireBall shot = Live<BlockFireBall>("BlockFireObj").Single();
        Assert.Equal(new Vector2(0, -5), shot.rigidbody2D.velocity);
        Assert.Equal(Vector3.one * 0.6f, shot.transform.localScale);
        Run(2f);
        // A second shot follows within 2 s.
        Assert.Equal(2, Live<BlockFireBall>("BlockFireObj").Length);

        Block radial = Place(BlockType.RADIALFIRE, 6, 1);
        Hit(Ball(), radial.gameObject);
        BlockRadialFireBall[] fan = Live<BlockRadialFireBall>("BlockRadialFireObj");
        float[] angles = fan.Select(s => Mathf.Rad2Deg * System.MathF.Atan2(s.rigidbody2D.velocity.y, s.rigidbody2D.velocity.x))
            .OrderBy(a => a).ToArray();
        // Three shots fan 15 degrees apart around straight down, each at speed 5, from 0.4 above
        // the block.
        Assert.Equal(new[] { -105f, -90f, -75f }, angles.Select(a => (float)System.Math.Round(a)));
        Assert.All(fan, s => Assert.True(Mathf.Abs(s.rigidbody2D.velocity.magnitude - 5f) < 0.01f));
        Assert.All(fan, s => Assert.Equal(radial.transform.position + new Vector3(0, 0.4f), s.transform.position));
    }

    [Fact]
    public void TeleportJumpsOnlyToAFreeCellAndABrokenOneStaysOutOfTheGrid()
    {
        LoadGame();
        BlockManager grid = BlockManager.Instance;
        // Every cell of rows 0 and 1 is taken except the last cell of row 1, (6, 1), which the
        // teleport should move to.
        for (int x = 0; x < grid.horizontalCount; x++)
            grid.EnableBlockType(x, 0, BlockType.BLOCK1);
        for (int x = 0; x < grid.horizontalCount - 1; x++)
            grid.EnableBlockType(x, 1, BlockType.BLOCK1);
        Block tele = Place(BlockType.TELEPORT, 0, 0);

        Hit(Ball(), tele.gameObject);
        Assert.True(tele.gameObject.activeSelf);
        Assert.Equal((6, 1), (tele.posX, tele.posY));
        Assert.Equal(grid.GetPositionTile(6, 1), tele.transform.position);
        // The move frees the old cell and marks the new one.
        Assert.False(grid.CheckTileIsHave(0, 0));
        Assert.True(grid.CheckTileIsHave(6, 1));
        Assert.Equal("block_tele", LastSound());
        // With every cell taken it stays where it is.
        grid.EnableBlockType(0, 0, BlockType.BLOCK1);
        // Waits at most 5 s, so a hit that never returns fails the test instead of hanging it.
        Assert.True(Task.Run(() => Hit(Ball(), tele.gameObject)).Wait(5000));
        Assert.Equal((6, 1), (tele.posX, tele.posY));
        // Frees (0, 0) again; the check below then shows the break did not mark it.
        grid.DisableBlockType(0, 0);

        Hit(Scenes.New("NecroBall", null, typeof(NecroBall), typeof(CircleCollider2D)), tele.gameObject);
        Assert.False(tele.gameObject.activeSelf);
        Assert.False(grid.CheckTileIsHave(0, 0));
        // A broken teleport leaves no cell marked, neither its start nor its current one.
        Assert.False(grid.CheckTileIsHave(6, 1));
    }
}
