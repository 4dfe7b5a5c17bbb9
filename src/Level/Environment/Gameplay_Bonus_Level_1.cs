/*
 * Keeps a static life count that Awake resets to 3; losing the third life starts the level fade.
 */
using UnityEngine;

public class Gameplay_Bonus_Level_1 : MonoBehaviour
{
    public const int MAX_LIVES = 3;
    public static int Lives = MAX_LIVES;

    void Awake()
    {
        Lives = MAX_LIVES;
    }

    public static void Decrase_Live()
    {
        Lives--;
        if(Lives == 0)
        {
            CGlobal.Start_Fading_Level();
        }
    }
}
