/*
 * Counts lives in a static field, removing one icon per hit and raising game over below zero.
 */
using UnityEngine;
public class Life : MonoBehaviour
{
    //ライフの管理
    public GameObject[] life;                       //modelを格納
    static public int Hp = 2;                       //ライフの値
    void Start()
    {
        Hp = 2;
    }
    public void DamegeLife()
    {
        if (Hp < 0)
        {
            return;
        }
        // With Hp starting at 2, hits destroy entries 2, 1, then 0; the third hit sets the flag.
        Destroy(life[Hp]);          //現在のライフのmodelを破棄する
        Hp--;                       //ライフの値を下げる
        if(Hp<0)
        {
            PlayerController.GameOverFlag = true;
        }
    }
}
