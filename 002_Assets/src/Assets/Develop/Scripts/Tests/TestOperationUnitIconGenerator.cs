/*
 * Starts DisplayOperatingUnitIcon's generateIcon coroutine on the same object, passing the
 * inspector-assigned unitIcons as a list; RequireComponent guarantees the component exists, and an
 * empty array starts nothing.
 */
using UnityEngine;

using System.Linq;

[RequireComponent(typeof(DisplayOperatingUnitIcon))]
public class TestOperationUnitIconGenerator : MonoBehaviour
{

    public GameObject[] unitIcons;
    private DisplayOperatingUnitIcon operatingUnitIcon;

    // Use this for initialization
    void Start()
    {
        this.operatingUnitIcon = this.GetComponent<DisplayOperatingUnitIcon>();

        if (unitIcons.Length > 0)
        {
            StartCoroutine(this.operatingUnitIcon.generateIcon(unitIcons.ToList<GameObject>()));
        }
    }

}
