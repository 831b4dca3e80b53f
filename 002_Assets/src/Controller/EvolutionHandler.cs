/*
 * Plays the evolution animation panel and moves it on with taps, and fills that panel with a
 * unit's material slots, skin, element circle sprites and rarity stars. resultStart turns on
 * evoObject and checks its Animation every frame. When the clip ends by itself it sends
 * Evolution.ResultTap, the same message a tap sends, so evoTap runs either way. The first evoTap
 * plays the out clip and sets isEnd. The next one hides the panel and sends Evolution.AnimFinished
 * and CommonUI.DisplayNextContent. The static animes and isEnd are shared by all instances and
 * stay set between runs.
 */
using UnityEngine;
using System.Collections;

public class EvolutionHandler : MessageBehaviour
{
    private static string clipName = null;
    private static Animation animes = null;
    /// <summary>
    /// Two-step tap switch: false means the next tap plays the out clip, true means the next tap
    /// closes the panel. resultStart clears it at the start of each run.
    /// </summary>
    private static bool isEnd = false;

    public bool forceStart = false;

    public GameObject evoObject;
    public VELNELIXUnitLoadToTexture texUnit;
    public GameObject[] materials;
    public GameObject star_2;
    public GameObject star_3;
    public GameObject star_4;
    public GameObject star_5;
    public GameObject star_6;
    public GameObject star_7;
    public GameObject star_8;
    public UISprite[] mahouzins;

    DataUnitList.DataUnitItem unit;

    private string clip_evo_out = "anim_evo_out";

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (forceStart)
        {
            // Cleared before the coroutine starts, so an inspector toggle starts exactly one run
            // instead of a new one every frame.
            forceStart = false;
            StartCoroutine(resultStart(null));
        }
    }

    void OnEnable()
    {
        Messenger.RegisterListener(new Listener("Evolution.SetUnit", gameObject, "setUnit"));
        Messenger.RegisterListener(new Listener("Evolution.StartAnimPanel", gameObject, "resultStart"));
        Messenger.RegisterListener(new Listener("Evolution.ResultTap", gameObject, "evoTap"));
    }

    void OnDisable()
    {
        Messenger.RemoveListener("Evolution.SetUnit", gameObject);
        Messenger.RemoveListener("Evolution.StartAnimPanel", gameObject);
        Messenger.RemoveListener("Evolution.ResultTap", gameObject);
    }

    private IEnumerator resultStart(Message m)
    {
        isEnd = false;
        evoObject.SetActive(true);
        if (animes == null)
        {
            animes = evoObject.gameObject.GetComponent<Animation>();
        }

        // The loop ends either when a tap has set isEnd or when the clip stops by itself. In the
        // second case it fires ResultTap itself so evoTap takes the first step.
        while (!isEnd)
        {
            if (animes != null && !animes.isPlaying)
            {
                Messenger.SendToListeners(new ObjectMessage("Evolution.ResultTap", null));
                break;
            }
            yield return 0;
        }
    }

    private IEnumerator evoTap(ObjectMessage m)
    {
        // Second tap: the out clip has already been started, so stop anything still playing and
        // hand control back to the controller to show the next content.
        if (isEnd)
        {
            if (animes != null && animes.isPlaying)
            {
                animes.Stop();
            }
            evoObject.SetActive(false);
            Messenger.SendToListeners(new Message("Evolution.AnimFinished", string.Empty));
            Messenger.SendToListeners(new Message("CommonUI.DisplayNextContent", string.Empty));
            yield break;
        }

        if (animes == null)
        {
            animes = evoObject.gameObject.GetComponent<Animation>();
        }
        if (animes != null && animes.isPlaying)
        {
            animes.Stop();
        }

        // Plays the out clip and marks the run as ended. This also stops resultStart's polling
        // loop on its next frame.
        clipName = clip_evo_out;
        animes.Play(clipName);

        isEnd = true;

        Messenger.SendToListeners(new Message("Evolution.AnimFinished", string.Empty));

        yield return 0;
    }

    void setUnit(ObjectMessage objMsg)
    {
        unit = (DataUnitList.DataUnitItem)objMsg.obj;

        for (int i = 0; i < materials.Length; ++i)
        {
            // Only the first material_count slots are shown. For example, material_count 2 with
            // five slots turns on slots 0 and 1 and turns off slots 2 to 4.
            if (i >= unit.material_count)
            {
                materials[i].SetActive(false);
            }
            else
            {
                materials[i].SetActive(true);
            }
        }

        texUnit.setSkinCode(unit.skin_code, unit.size, false);

        for (int i = 0; i < mahouzins.Length; i++)
        {
            // The element type is zero-padded to two digits, so element_type 3 gives
            // "mahou_sprite03". Every circle sprite gets the same name.
            mahouzins[i].spriteName = string.Format("mahou_sprite{0:D2}", unit.element_type);
        }

        // All star groups are hidden first so that one from an earlier unit is not left on. A
        // rarity outside 2 to 8 leaves every group hidden.
        star_2.SetActive(false);
        star_3.SetActive(false);
        star_4.SetActive(false);
        star_5.SetActive(false);
        star_6.SetActive(false);
        star_7.SetActive(false);
        star_8.SetActive(false);

        switch (unit.rarity)
        {
            case 2: star_2.SetActive(true); break;
            case 3: star_3.SetActive(true); break;
            case 4: star_4.SetActive(true); break;
            case 5: star_5.SetActive(true); break;
            case 6: star_6.SetActive(true); break;
            case 7: star_7.SetActive(true); break;
            case 8: star_8.SetActive(true); break;
        }
    }
}
