/*
 * Plays the button sound effect each time the Button on this same object is clicked; the listener
 * is added once, in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickAudio : MonoBehaviour
{
    Button btn;
    private void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            Singleton<AudioManager>.Instance.Play("Prefabs/Audio/ButtonAudio", false, AudioExtend.PoolID.effect);
        });
    }
}
