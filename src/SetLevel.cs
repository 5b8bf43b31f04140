/*
 * Forwards a UI event to GM.Instance.LoadSceneByIndex to load a scene.
 */
using UnityEngine;

public class SetLevel : MonoBehaviour
{
  
    public void SetLevelIndex()
    {
        GM.Instance.LoadSceneByIndex();
    }
}
