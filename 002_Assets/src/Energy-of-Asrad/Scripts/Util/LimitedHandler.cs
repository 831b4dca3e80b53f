/*
 * Makes UILimited visible and passes the time to every setCountDown handler on it or its children.
 */
using UnityEngine;
using Velnelix;
using Velnelix.ServerAccess;

public class LimitedHandler : MonoBehaviour {
    public GameObject UILimited;

    public void setTimer(float time)
    {
        UILimited.SetActive(true);
        UILimited.BroadcastMessage("setCountDown", time);
    }
}
