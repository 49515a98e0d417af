/*
 * Sequence step that loads a scene by name and never calls EndBlock, so the sequence stays on it
 * until the scene changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneBlock : SequenceBlock
{
    [SerializeField] string sceneName;
    public override void BlockStart()
    {
        SceneManager.LoadScene(sceneName);
    }
}
