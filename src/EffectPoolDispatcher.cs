using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Visual effects from pools, one per effect prefab: an effect is placed, played, and goes back to
/// its pool after its lifetime unless the caller keeps it.
/// </summary>
public static class EffectPoolDispatcher
{
    /// <summary>Seconds an effect plays before it returns to its pool.</summary>
    public const float EFFECT_LIFETIME = 2f;

    private static readonly Dictionary<GameObject, Queue<GameObject>> _pools = new Dictionary<GameObject, Queue<GameObject>>();

    public static GameObject GetFromPool(GameObject prefab, Vector3 position, Quaternion rotation, bool returnToPool = true,
        Transform parent = null, bool worldPositionStays = false)
    {
        if (prefab == null)
        {
            return null;
        }
        if (!_pools.TryGetValue(prefab, out var pool))
        {
            _pools[prefab] = pool = new Queue<GameObject>();
        }
        GameObject effect = null;
        while (effect == null && pool.Count > 0)
        {
            // An effect destroyed with its parent is dropped.
            effect = pool.Dequeue();
        }
        if (effect == null)
        {
            effect = Object.Instantiate(prefab);
            effect.AddComponent<PooledEffect>().Prefab = prefab;
        }
        effect.transform.SetParent(parent, worldPositionStays);
        effect.transform.position = position;
        effect.transform.rotation = rotation;
        effect.SetActive(true);
        foreach (var particles in effect.GetComponentsInChildren<ParticleSystem>())
        {
            particles.Play();
        }
        if (returnToPool)
        {
            effect.GetComponent<PooledEffect>().ReturnAfter(EFFECT_LIFETIME);
        }
        return effect;
    }

    public static void ReturnToPool(GameObject effect)
    {
        effect.SetActive(false);
        effect.transform.SetParent(null, true);
        _pools[effect.GetComponent<PooledEffect>().Prefab].Enqueue(effect);
    }

    private class PooledEffect : MonoBehaviour
    {
        public GameObject Prefab;

        private float _returnTime = float.PositiveInfinity;

        public void ReturnAfter(float seconds)
        {
            _returnTime = Time.time + seconds;
        }

        private void Update()
        {
            if (Time.time >= _returnTime)
            {
                _returnTime = float.PositiveInfinity;
                ReturnToPool(gameObject);
            }
        }
    }
}
