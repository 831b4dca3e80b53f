/*
 * Inspector-set performer data, an image name and up to two voice clips, exposed read-only;
 * DownloadTipManager picks one of these components at random and chooses among its clips.
 */
using UnityEngine;

public class PerformerInfo : MonoBehaviour
{
    [SerializeField]
    private string m_imageName;
    [SerializeField]
    private AudioClip m_voice1;
    [SerializeField]
    private AudioClip m_voice2;
    public string ImageName
    {
        get
        {
            return this.m_imageName;
        }
    }
    public AudioClip Voice1
    {
        get
        {
            return this.m_voice1;
        }
    }
    public AudioClip Voice2
    {
        get
        {
            return this.m_voice2;
        }
    }
}
