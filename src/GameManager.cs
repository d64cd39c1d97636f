/*
 * Holds round state that other scripts read and change: balls in play, coins and enemy shots to
 * clear, a one-shot skill reservation, damage multipliers and SCORE. Once only unbreakable blocks
 * remain, StageClear clears the field and opens the reward popup, and MoveStageStart spawns the
 * next layout. Losing the last ball calls GameOver(false), which offers another try;
 * GameOver(true) shows the score screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    /// <summary>
    /// Damage multipliers start at 1 and are raised by reward cards.
    /// </summary>
    public float PHYSICSDAMAGEUP = 1f;
    public float MAGICDAMAGEUP = 1f;
    public Vector3 ballStartPosition;
    public CharacterBarGroup characterBarGroup;
    public BallShoot ballShoot;
    public BackTree backTree;
    public StageLoop stageLoop;
    public StageClearPopup stageClearPopup;
    public OneMorePopup oneMorePopup;
    public ScoreScene scoreScene;
    public float stageMoveTime = 2f;
    public bool isBallShoot;
    public bool isNowPlaying;
    /// <summary>
    /// Counts cleared stages; MoveStageCoroutine passes it to SpawnStage as the next stage number.
    /// </summary>
    public int SCORE;

    private HashSet<Ball> ballSet = new HashSet<Ball>();
    private List<ShootObject> coinList = new List<ShootObject>();
    private List<GameObject> shootMonsterList = new List<GameObject>();
    private bool isReservedSkill;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        ReadyBalls();
    }

    private void Update()
    {
        // Unbreakable blocks (maxCollisionCount -1) do not hold the stage; SpawnStage removes them.
        if (isNowPlaying && BlockManager.Instance.spawnList.TrueForAll(b => b.GetComponent<Block>().maxCollisionCount == -1))
        {
            // TrueForAll is true on an empty list, so a stage with no blocks left also clears.
            StageClear();
        }
    }

    public void AddBallSet(Ball ball)
    {
        ballSet.Add(ball);
    }

    /// <summary>
    /// Removing the last ball in play while play runs ends the round.
    /// </summary>
    public void RemoveBallSet(Ball ball)
    {
        // Remove returns false for a ball not in the set, so removing the same ball twice cannot
        // end the round twice.
        if (ballSet.Remove(ball) && isNowPlaying && ballSet.Count == 0)
        {
            GameOver(false);
        }
    }

    public void MusicianBuffOn()
    {
        foreach (Ball ball in ballSet)
        {
            ball.BuffOn();
        }
    }

    public void MusicianBuffOff()
    {
        foreach (Ball ball in ballSet)
        {
            ball.BuffOff();
        }
    }

    public void AddCoinObject(ShootObject coin)
    {
        coinList.Add(coin);
    }

    public void AddShootMonsterTooSaChe(GameObject shot)
    {
        shootMonsterList.Add(shot);
    }

    public void ReserveSkillAction()
    {
        isReservedSkill = true;
    }

    public bool TakeSkillAction()
    {
        // The flag is read and cleared in one call: after ReserveSkillAction the next call returns
        // true and the one after returns false.
        bool reserved = isReservedSkill;
        isReservedSkill = false;
        return reserved;
    }

    public void MoveStageStart()
    {
        stageLoop.MoveStart();
        StartCoroutine(MoveStageCoroutine());
    }

    private IEnumerator MoveStageCoroutine()
    {
        yield return new WaitForSeconds(stageMoveTime);
        stageLoop.MoveStop();
        // SCORE was raised by StageClear, so after clearing stage 0 this spawns stage 1.
        BlockManager.Instance.SpawnStage(SCORE);
        ReadyBalls();
        // The reward pick blocked touch (StageClearPopup); the next aim needs it back.
        UIManager.Instance.TouchBlockOff();
        UIManager.Instance.ForMoveUIOn();
    }

    public void GameOver(bool isReal)
    {
        // Cleared first, so no ball removed afterwards triggers another GameOver, and Update stops
        // checking for a clear.
        isNowPlaying = false;
        DisableShootMonsters();
        StopAllSkills();
        if (isReal)
        {
            oneMorePopup.gameObject.SetActive(false);
            scoreScene.gameObject.SetActive(true);
        }
        else
        {
            oneMorePopup.gameObject.SetActive(true);
        }
    }

    private void ReadyBalls()
    {
        foreach (Ball ball in ballShoot.balls)
        {
            ball.gameObject.SetActive(true);
            ball.transform.position = ballStartPosition;
            // Each ball in ballShoot.balls is reactivated, including those StageClear switched
            // off, so all of them fire on the next release.
            ball.ReadyShoot();
        }
        isBallShoot = false;
    }

    /// <summary>
    /// isNowPlaying is cleared first, so the balls leaving the set below do not end the round.
    /// </summary>
    private void StageClear()
    {
        isNowPlaying = false;
        SCORE++;
        // A copy is iterated so ballSet may change while the balls are switched off.
        foreach (Ball ball in new List<Ball>(ballSet))
        {
            ball.gameObject.SetActive(false);
        }
        DisableShootMonsters();
        foreach (ShootObject coin in coinList)
        {
            if (coin != null && coin.gameObject.activeSelf)
            {
                coin.MoveToPlayer();
            }
        }
        coinList.Clear();
        StopAllSkills();
        backTree.TreeOn();
        StartCoroutine(WaitStageClearPopup());
    }

    /// <summary>
    /// The popup pauses the game, so it opens only once the trees have closed (TreeOn, 0.5 s).
    /// </summary>
    private IEnumerator WaitStageClearPopup()
    {
        yield return new WaitForSeconds(0.5f);
        stageClearPopup.gameObject.SetActive(true);
        yield return new WaitUntil(() => !stageClearPopup.gameObject.activeSelf);
        // TreeOff runs only after the popup has been closed.
        backTree.TreeOff();
    }

    private void DisableShootMonsters()
    {
        foreach (GameObject shot in shootMonsterList)
        {
            shot.SetActive(false);
        }
        shootMonsterList.Clear();
    }

    private void StopAllSkills()
    {
        foreach (Character character in characterBarGroup.characterList)
        {
            foreach (Skill skill in character.GetComponents<Skill>())
            {
                skill.StopSkill();
            }
        }
    }
}
