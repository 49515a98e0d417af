/*
 * While Left Shift is held, digit key n loads the build scene at index n − 1, so 3 loads scene 2;
 * the 0 key and indices past the build list are ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSwitchCheat : MonoBehaviour
{
	void Update()
	{
		if (Input.GetKey(KeyCode.LeftShift) && InputHelper.GetNumberDown() > 0)
		{
			int level = InputHelper.GetNumberDown() - 1;
			if (level < SceneManager.sceneCountInBuildSettings)
			{
				SceneManager.LoadScene(level);
			}
		}
	}
}
