/*
 * Test hook for the fairy notice. Setting execute makes the next Update clear it and call
 * FairyNotice.Show with a title, a content string, 0f and a callback that only logs the click.
 */
using System;
using UnityEngine;

public class Test_FairyNoticeLayout : MonoBehaviour
{
    public bool execute;

    private void Awake()
    {
        this.execute = false;
    }

    private void Start()
    {

    }

    private void Update()
    {
        if (this.execute)
        {
            this.execute = false;
            this.DisplayLayout();
        }
    }

    private void DisplayLayout()
    {
        MessageBox.FairyNotice.Show("FairyNotice window title", "Content", 0f, new Action(this.OnClicked));
    }

    private void OnClicked()
    {
        Debug.Log("###### onclicked.");
    }
}
