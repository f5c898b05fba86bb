/*
 * Spawns a set number of explosion effects at random points in a rectangle, one at once and the
 * rest from a repeating timer. RandomRectRun places, plays and schedules the removal of each
 * effect, and it stops the timer once count effects have spawned.
 */
using Core;
using System;
using UnityEngine;

// 战斗起始终点爆燃随机。
public class MapRandomExplode : TimerComponent
{
    [SerializeField] int count = 5;
    [SerializeField] float x = 0;
    [SerializeField] float y = 0;
    [SerializeField] float width = 0;
    [SerializeField] float height = 0;

    int currentCount = 0;
    int timeSid = -1;

    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
       
    }

    public void Play()
    {
        if (timeSid < 0)
        {
            Stop();
        }
        currentCount = 0;
        RandomRectRun(0);
        if (currentCount < count)
        {
            timeSid = UpdateTime(0.5f, RandomRectRun, true);
        }
    }

    void Stop()
    {
        StopAllTime();
        timeSid = -1;
    }

    void RandomRectRun(float time)
    {
        // Bounds are handled in hundredths, and width and height act as the upper corner, not as a
        // size. Integer Random.Range excludes its max, so x 0 and width 1 give 0.00 to 0.99.
        int minX = Mathf.CeilToInt(x * 100);
        int minY = Mathf.CeilToInt(y * 100);
        int maxX = Mathf.CeilToInt(width * 100);
        int maxY = Mathf.CeilToInt(height * 100);

        float posX = UnityEngine.Random.Range(minX, maxX) * 1.0f / 100;
        float posY = UnityEngine.Random.Range(minY, maxY) * 1.0f / 100;

        GameObject res = ResourceManager.Instance.InstantiateSync<GameObject>("OtherPrefabs/Map/Effect/Map_Effect_Explode.prefab", null, false);
        var particleSystem = res.GetComponent<ParticleSystem>();
        particleSystem.transform.position = new Vector3(posX, 0, posY);
        // With worldPositionStays false the position is kept as a local one, placing the effect
        // relative to this object.
        particleSystem.transform.SetParent(transform, false);
        particleSystem.Play();
        // Each instance removes itself after its main duration.
        Destroy(particleSystem.gameObject, particleSystem.main.duration);
        currentCount++;
        if (currentCount == count)
        {
            Stop();
        }
    }
}
