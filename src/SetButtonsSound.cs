using UnityEngine;

//This script is responsible for turning the sound on and off
public class SetButtonsSound : MonoBehaviour
{
    void Start()
    {
        // soundOnOff true mutes the source. It is read once at Start, so later changes don't reach
        // this source.
        gameObject.GetComponent<AudioSource>().mute = GM.Instance.soundOnOff;
    }

}
