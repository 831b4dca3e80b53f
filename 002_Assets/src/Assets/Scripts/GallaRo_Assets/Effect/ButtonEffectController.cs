/*
 * Restarts the assigned particle system from empty each time this object receives OnClick.
 */
using UnityEngine;

public class ButtonEffectController : MonoBehaviour {
    public ParticleSystem particle;

    void OnClick() {
        particle.Clear();
        particle.Play();
    }

}
