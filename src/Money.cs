/*
 * One stackable piece. While held, it follows the pointer and reorders itself in
 * GameController.moneyList so that it draws just below the nearest piece above it. A mouse release
 * makes its body dynamic. Its first contact with the floor or a placed piece, after release, puts
 * it: this adds its value, reports its height and retags it PutMoney so that later pieces can land
 * on it. Each frame it also picks a face sprite from its tilt, and switches to the game-over face
 * for good once the round ends. The layer methods keep each list index equal to that piece's
 * sortingOrder.
 */
using UnityEngine;

public class Money : MonoBehaviour
{
    public SpriteRenderer mySpriteRenderer;
    public Rigidbody2D myRigi2D;

    /// <summary>
    /// hold starts true, so a new piece tracks the pointer until the first button release. put,
    /// fallDown and faceEnd each latch once they are set.
    /// </summary>
    private bool hold = true;
    private bool put;
    private bool fallDown;
    private bool faceEnd;
    /// <summary>
    /// faceType indexes mySprite: 0 and 1 are the level and tilted faces, and 2 is the game-over
    /// face. The folder therefore needs at least three sprites.
    /// </summary>
    private int faceType;
    private Sprite[] mySprite;

    private GameController gc;

    private AudioTool audioTool;

    void Awake()
    {
        gc = GetComponentInParent<GameController>();

        // audioTool is the shared prefab asset, so the clip set here applies to every copy spawned
        // from it afterwards.
        audioTool = Resources.Load("AudioObj", typeof(AudioTool)) as AudioTool;

        switch (GameData.gameMode)
        {
            case GameData.GameMode.ten:
                // Loads every sprite in the Resources folder named after the mode.
                mySprite = Resources.LoadAll<Sprite>("10");
                audioTool.SetAudioClip("coin");
                break;
            case GameData.GameMode.hundred:
                mySprite = Resources.LoadAll<Sprite>("100");
                audioTool.SetAudioClip("money");
                break;
            case GameData.GameMode.thousand:
                mySprite = Resources.LoadAll<Sprite>("1000");
                audioTool.SetAudioClip("money");
                break;
        }
    }

    public void SetOrderInLayer(int layerNum)
    {
        mySpriteRenderer.sortingOrder = layerNum;
    }

    void Update()
    {
        CheckIsHold();
        CheckAndSetFace();
    }

    private void CheckIsHold()
    {
        if (hold)
        {
            Vector2 mousePos2D = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 mousePos = new Vector3(mousePos2D.x, mousePos2D.y, 1);
            transform.localPosition = mousePos;

            // With one piece there is nothing to reorder.
            if (gc.moneyList.Count > 1)
                CheckAndSetMoneyLayer();

            if (Input.GetMouseButtonUp(0))
            {
                myRigi2D.bodyType = RigidbodyType2D.Dynamic;
                hold = false;
            }
        }
    }

    private void CheckAndSetMoneyLayer()
    {
        // Finds the piece just above: the one with the smallest negative Y difference. For
        // example, if the held piece is at 1.0 and others are at 1.5 and 3.0, the differences are
        // -0.5 and -2.0, so the piece at 1.5 wins. The piece's own entry gives 0, which the test
        // excludes.
        var upperDist = -1e13f;
        int upperMoneyNum = -1;

        for (int i = gc.moneyList.Count; i > 0; i--)
        {
            var tempDist = transform.localPosition.y - gc.moneyList[i-1].transform.localPosition.y;

            if(tempDist < 0 && tempDist > upperDist)
            {
                upperDist = transform.localPosition.y - gc.moneyList[i - 1].transform.localPosition.y;
                upperMoneyNum = i - 1;
            }
        }

        Debug.Log("upperMoneyNum = " + upperMoneyNum + "  tempDist = " + upperDist);

        if (upperMoneyNum != -1)
        {
            // The held piece belongs one order below the piece above it, so it moves only when the
            // gap between their orders is not 1.
            if(upperMoneyNum - mySpriteRenderer.sortingOrder != 1)
                ChangeMoneyLayer(mySpriteRenderer.sortingOrder, upperMoneyNum);
        }
        else
        {
            // With nothing above, the held piece must take the last index unless it already has
            // it.
            if(mySpriteRenderer.sortingOrder < gc.moneyList.Count - 1)
                ChangeMoneyToTopLayer(mySpriteRenderer.sortingOrder, gc.moneyList.Count - 1);
        }
    }

    //錢幣要往下掉
    private void ChangeMoneyLayer(int myMoneyListNum, int upperMoneyListNum)
    {
        // Moving down shifts the pieces in between up by one. Example: [A,B,C,D], with held D at 3
        // and upper B at 1, becomes [A,D,B,C], putting D directly under B.
        if (myMoneyListNum > upperMoneyListNum)
        {
            for (int i = myMoneyListNum; i >= upperMoneyListNum; i--)
            {
                if (i != upperMoneyListNum)
                    gc.moneyList[i] = gc.moneyList[i - 1];
                else
                    gc.moneyList[i] = this;

                gc.moneyList[i].mySpriteRenderer.sortingOrder = i;
            }
        }
        else
        {
            // Moving up shifts the pieces down by one and leaves the held piece just under the
            // upper one. Example: [A,D,B,C], with D at 1 and upper C at 3, becomes [A,B,D,C].
            for (int i = myMoneyListNum; i < upperMoneyListNum; i++)
            {
                gc.moneyList[i] = gc.moneyList[i + 1];

                if (i != upperMoneyListNum - 1)
                    gc.moneyList[i] = gc.moneyList[i + 1];
                else
                    gc.moneyList[i] = this;

                gc.moneyList[i].mySpriteRenderer.sortingOrder = i;
            }
        }
    }

    private void ChangeMoneyToTopLayer(int myMoneyListNum, int upperMoneyListNum)
    {
        // Shifts every later piece down one index and places this piece last. For example,
        // [A,D,B,C] with D at 1 becomes [A,B,C,D].
        for (int i = myMoneyListNum; i <= upperMoneyListNum; i++)
        {
            if (i != upperMoneyListNum)
                gc.moneyList[i] = gc.moneyList[i + 1];
            else
                gc.moneyList[i] = this;

            gc.moneyList[i].mySpriteRenderer.sortingOrder = i;
        }
    }

    private void CheckAndSetFace()
    {
        if (faceEnd)
            return;

        if (GameData.gameOver) //遊戲結束就哭
        {
            faceType = 2;
            mySpriteRenderer.sprite = mySprite[faceType];
            faceEnd = true;
            return;
        }

        if (faceType == 0)//開心時，偏移過大就微笑
        {
            // localRotation.z is the quaternion component, about sin(angle/2), so 0.05 corresponds
            // to roughly 5.7 degrees either way.
            if (Mathf.Abs(transform.localRotation.z) > 0.05)
            {
                faceType = 1;
                mySpriteRenderer.sprite = mySprite[faceType];
            }
        }

        if (faceType == 1)//微笑時，偏移夠小就開心
        {
            if (Mathf.Abs(transform.localRotation.z) <= 0.05)
            {
                faceType = 0;
                mySpriteRenderer.sprite = mySprite[faceType];
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        // The sound plays on any collision before the piece is put, even while it is held. Putting
        // happens only after release and only against Floor or PutMoney.
        if (!put && !GameData.gameOver)
        {
            PlayPutAudio();

            if (!hold)
            {
                if (other.gameObject.tag == "Floor" || other.gameObject.tag == "PutMoney")
                    PutMoneyOn();
            }
        }

        // A separate latch: the first contact with Floor plays the sound whether or not the piece
        // was already put.
        if (!fallDown && other.gameObject.tag == "Floor")
        {
            PlayPutAudio();
            fallDown = true;
        }
    }

    private void PutMoneyOn()
    {
        put = true;
        myRigi2D.collisionDetectionMode = CollisionDetectionMode2D.Discrete;
        GameData.AddMoneyNum();
        // Reports the world Y of the piece's transform, to which CheckHighestHigh adds floorHigh.
        gc.CheckHighestHigh(transform.position.y);
        // The new tag lets later pieces that land on this one count as put, and FaildZone reacts
        // to it too.
        gameObject.tag = "PutMoney";
    }

    private void PlayPutAudio()
    {
        if (GameData.playerData.isSoundOn)
        {
            // The copy spawns as a child of this piece and plays the clip that Awake set on the
            // prefab.
            Instantiate(audioTool, transform);
        }
    }
}
