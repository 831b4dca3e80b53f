/*
 * Puts this object's particle renderer on the "Effect" sorting layer at position OrderNum for draw
 * order.
 */
using UnityEngine;

public class ParticleSortingLayer : MonoBehaviour {
    public int OrderNum;

    // Use this for initialization
    void Start () {
        GetComponent<ParticleSystem>().renderer.sortingLayerName = "Effect";
        GetComponent<ParticleSystem>().renderer.sortingOrder = OrderNum;
    }

}
