/*
 * Waits for the player's static goal flag, then adds up frame time and loads the "Clear" scene
 * after two seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Goal : MonoBehaviour
{
    //ゲームクリア
    private float clearTimer;
    void Start()
    {
        clearTimer = 0;
    }

    void Update()
    {
        if(PlayerController.clearCheck)
        {         
            clearTimer += Time.deltaTime;
            if (clearTimer >= 2.0f)
            {
                SceneManager.LoadScene("Clear");
            }
        }
    }
}
