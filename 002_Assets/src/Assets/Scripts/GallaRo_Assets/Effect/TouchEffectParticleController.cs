/*
 * Shows pooled particle effects for the first touch on screen. A tap effect spawns where a touch
 * begins, and a drag effect follows the finger while it moves. Both come from and return to the
 * PoolManager pool named poolName. When the touch ends, the drag effect is despawned at once and
 * the tap effect after its duration.
 */
using UnityEngine;
using System.Collections;

public class TouchEffectParticleController : MonoBehaviour {

    public string poolName;
    public string touchParticleName;
    public string dragParticleName;
    public Camera cam;

    private Transform touchParticle;
    private Transform moveParticle;
    private bool isMove;

    void Awake()
    {
        // Keeps the whole root hierarchy alive across scene loads, so the effects work in every
        // scene.
        DontDestroyOnLoad(transform.root);
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            
            
            if (touch.phase == TouchPhase.Began)
            {
                // The pending coroutine despawns whatever the touchParticle field holds when it
                // finishes, so it must stop before a new tap effect is stored there.
                StopCoroutine("WaitToDestroyTouchParticle");
                ParticleSpawner(ref touchParticle, touch, touchParticleName);

                isMove = false;
            }
            if (touch.phase == TouchPhase.Moved)
            {
                // The first Moved frame spawns the drag effect, and later frames only reposition
                // it.
                if (isMove && moveParticle != null)
                {
                    Vector3 pos = GetPoint(touch);
                    moveParticle.transform.position = pos;
                }
                else
                {
                    ParticleSpawner(ref moveParticle, touch, dragParticleName);
                    isMove = true;
                }
            }
            if (touch.phase == TouchPhase.Ended)
            {
                // Particles are cleared before despawn so a reused instance does not carry old
                // particles.
                if (isMove)
                {
                    ParticleSystem particle = moveParticle.GetComponent<ParticleSystem>();
                    particle.Clear();
                    PathologicalGames.PoolManager.Pools[poolName].Despawn(moveParticle);
                    moveParticle = null;
                    
                }
                StartCoroutine("WaitToDestroyTouchParticle");
            }

        }
    }

    /// <summary>
    /// Spawner particle with prefab's name and position.
    /// </summary>
    /// <param name="particleTrans">Target to destroy(if Need). But we will pool this target.</param>
    /// <param name="particleName">Needs a String and its name is same as in instantiate Game Object's Name.</param>
    private void ParticleSpawner(ref Transform particleTrans,Touch touch, string particleName)
    {
        // ref lets the caller's field be replaced in place, and despawning first keeps at most one
        // effect per field.
        if(particleTrans!=null)
        {
            PathologicalGames.PoolManager.Pools[poolName].Despawn(particleTrans);
        }
        Vector3 pos = GetPoint(touch);
        particleTrans = PathologicalGames.PoolManager.Pools[poolName].Spawn(particleName, pos, Quaternion.identity);
        ParticleSystem particle = particleTrans.GetComponent<ParticleSystem>();

        particle.Play();
    }

    IEnumerator WaitToDestroyTouchParticle()
    {

        if (touchParticle == null)
        {
            yield break;
        }

        ParticleSystem particle = touchParticle.GetComponent<ParticleSystem>();

        float safetimer = 0.0f;
        // Counts frame time until the particle's duration has passed. For example, a 1.0 s
        // duration at 60 fps takes about 60 frames.
        while (safetimer < particle.duration)
        {
            safetimer += Time.deltaTime;
            yield return null;
        }

        PathologicalGames.PoolManager.Pools[poolName].Despawn(touchParticle);
        touchParticle = null;

    }

    /// <summary>
    /// 轉換觸控位置至為世界座標系
    /// </summary>
    private Vector3 GetPoint(Touch touch)
    {
        // The z value is the distance from cam, so 0 places the point on the camera's own plane.
        // The x and y carry the screen position.
        Vector3 pos = new Vector3(touch.position.x, touch.position.y, 0);
        return cam.ScreenToWorldPoint(pos);
    }


}
