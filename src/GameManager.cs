using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    /* set by the game: 1 credits user_point2, 2 credits user_point */
    public int seconvalue;

    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
}
