/*
 * Ends the round once. On the first collision with a piece tagged Money or PutMoney, it calls
 * UIManager.GameOver and sets GameData.gameOver, which blocks any repeat.
 */
using UnityEngine;

public class FaildZone : MonoBehaviour
{
    public UIManager um;

    void Start()
    {
        um = FindObjectOfType<UIManager>();
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (GameData.gameOver)
            return;

        if (other.gameObject.tag == "Money" || other.gameObject.tag == "PutMoney")
        {
            um.GameOver();
            GameData.gameOver = true;
        }
    }
}
