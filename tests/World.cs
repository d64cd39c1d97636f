/*
 * Base class for every test. Its constructor resets the Host engine, sets a default party of three
 * heroes and registers the scenes before each test runs. The helpers wrap Host for stepping time,
 * sending contact messages, finding objects, taking pooled objects and building pointer events.
 * The assembly attribute runs tests one at a time, since they share the static Host and managers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine; the scenes are the start's own (example/Scenes.cs).
/// </summary>
public abstract class World
{
    /// <summary>
    /// Run moves time forward in steps of this size, so durations are counted in sixtieths of a
    /// second.
    /// </summary>
    protected const float Frame = 1f / 60f;

    protected World()
    {
        Host.Reset();
        Scenes.party = new[] { CHARACTERTYPE.WARRIOR, CHARACTERTYPE.ARCHER, CHARACTERTYPE.MUSICIAN };
        Scenes.Register();
    }

    protected static GameManager LoadGame(params CHARACTERTYPE[] party)
    {
        // An empty party keeps the party already set, which is the constructor's default unless an
        // earlier LoadGame changed it.
        if (party.Length > 0)
            Scenes.party = party;
        SceneManager.LoadScene(Scenes.Game);
        // One frame runs after loading so the scene's objects have started before
        // GameManager.Instance is read.
        Host.Frame(Frame);
        return GameManager.Instance;
    }

    protected static void Run(float seconds)
    {
        Host.Run(seconds, Frame);
    }

    protected static void Hit(GameObject a, GameObject b)
    {
        Host.Contact("OnCollisionEnter2D", a, b);
    }

    protected static void Touch(GameObject a, GameObject b)
    {
        Host.Contact("OnTriggerEnter2D", a, b);
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static GameObject Pooled(string key, Vector3 position)
    {
        // The test fails here if the pool cannot hand out an object for the key.
        Assert.True(ObjectPoolManager.TryGetNextObject(key, position, Quaternion.identity, out GameObject obj));
        return obj;
    }

    /// <summary>
    /// A finger at a world point, in screen pixels, for the main camera.
    /// </summary>
    protected static PointerEventData Pointer(Vector3 world, int id = 0)
    {
        // Maps a world point to screen pixels for an orthographic camera. The offset from the
        // camera is divided by half the view's width or height to get a value from -1 to 1, then
        // scaled to pixels, so the camera's own position lands at the centre of the screen.
        Camera cam = Camera.main;
        float aspect = (float)Screen.width / Screen.height;
        Vector3 c = cam.transform.position;
        return new PointerEventData
        {
            pointerId = id,
            position = new Vector2(((world.x - c.x) / (cam.orthographicSize * aspect) + 1f) / 2f * Screen.width,
                ((world.y - c.y) / cam.orthographicSize + 1f) / 2f * Screen.height),
        };
    }

    protected static string LastSound()
    {
        // Last throws if no sound has been played yet.
        return AudioManager.Instance.sfxSource.played.Last().name;
    }
}
