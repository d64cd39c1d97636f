/*
 * Plays scene particle systems by name through the static Instance set in Awake. Every public call
 * goes through Place, which finds the listed system and moves, rotates and scales it first, so
 * each name is one shared system that later calls reposition.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
    public static ParticleManager Instance;

    public List<ParticleSystem> particleList;

    private void Awake()
    {
        Instance = this;
    }

    private ParticleSystem Place(string name, Vector3 position, Quaternion rotation, Vector3 scale)
    {
        // Find gives null for a name not in particleList, and the next line then throws, so
        // callers must pass an exact listed name.
        ParticleSystem ps = particleList.Find(p => p.name == name);
        ps.transform.position = position;
        ps.transform.rotation = rotation;
        ps.transform.localScale = scale;
        return ps;
    }

    public void ParticleBurst(string name, int count, Vector3 position, Quaternion rotation, float scale)
    {
        // A float scale is applied evenly, e.g. 2 becomes (2, 2, 2).
        ParticleBurst(name, count, position, rotation, Vector3.one * scale);
    }

    public void ParticleBurst(string name, int count, Vector3 position, Quaternion rotation, Vector3 scale)
    {
        Place(name, position, rotation, scale).Emit(count);
    }

    public void ParticleBurst(string name, int count, Vector3 position, Quaternion rotation, float scale, Color color)
    {
        ParticleSystem ps = Place(name, position, rotation, Vector3.one * scale);
        // Set before Emit so the burst takes this color; it stays on the shared system for later
        // bursts through the other overloads.
        ps.startColor = color;
        ps.Emit(count);
    }

    public void ParticlePlay(string name, Vector3 position, Quaternion rotation, Vector3 scale)
    {
        Place(name, position, rotation, scale).Play();
    }

    public void CharacterSkillReCharge(Vector3 position, Quaternion rotation, float scale)
    {
        ParticlePlay("CharacterSkillReCharge", position, rotation, Vector3.one * scale);
    }
}
