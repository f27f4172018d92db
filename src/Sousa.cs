using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Sousa : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        //スペースキーが押されたらメインに進む
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Space skips straight to the main scene with no fade.
            SceneManager.LoadScene("main");
        }
    }
}
