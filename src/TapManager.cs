/*
 * Turns a tap or click on a target object into a spent coin dropped into the scene. Update
 * forwards presses to ConvertTouchPoint during Playing mode. That method ray-tests the touch
 * object, takes one coin from the score label, greys the next tap bar slot and has CoinManager
 * spawn a coin that GameManager then tracks. TapCount is the shared count of used slots:
 * TapBarView raises it, and the EnableBar coroutine lowers it one slot at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TapManager : MonoBehaviour
{
    GameManager gameManager;

    CoinManager coinManager;

    /// <summary>
    /// Screen-space projection of the target; only its z, the depth from the main camera, is used
    /// to place touches in the world.
    /// </summary>
    private Vector3 firstScreenPosition;
    /// <summary>
    /// Spawned coins take their y from here and never get a z below this one.
    /// </summary>
    private Vector3 coinsPosition;
    private Quaternion coinsRotation;
    ScoreManager scoreManager;

    public Transform TargetFirstScreenTransform;

    public Transform TouchObjectTransform;

    /// <summary>
    /// Number of greyed bar slots; once it equals TapCoinsBar.Count, further taps are ignored.
    /// </summary>
    public int TapCount = 0;

    public List<UISprite> TapCoinsBar = new List<UISprite>();

    public string EnableBarImage;
    public string DisableBarImage;
    

    private Bounds bounds;

    void Start()
    {
        gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        if (gameManager == null)
        {
            Debug.LogError("GameManager not found!");
        }

        coinManager = FindObjectOfType(typeof(CoinManager)) as CoinManager;
        if (coinManager == null)
        {
            Debug.LogError("CoinManager not found!");
        }
        scoreManager = FindObjectOfType(typeof(ScoreManager)) as ScoreManager;
        if (scoreManager == null)
        {
            Debug.LogError("GameManager not found!");
        }

        if (TargetFirstScreenTransform)
        {
            firstScreenPosition = Camera.main.WorldToScreenPoint(TargetFirstScreenTransform.position);
            coinsPosition = TargetFirstScreenTransform.position;
            coinsRotation = TargetFirstScreenTransform.rotation;
        }
        else
        {
            Debug.LogError("TargetFirstScreenPosition is not assigned!");
        }
        TapCount = 0;
    }


    void Update()
    {
        if (gameManager.gameMode == GameManager.GameMode.Playing)
        {
            // Mouse clicks take priority; otherwise only the first touch, and only when it begins,
            // places a coin.
            if (Input.GetMouseButtonDown(0))
                ConvertTouchPoint(Input.mousePosition);
            else if (Input.touches.Length > 0)
            {
                Touch touch = Input.touches[0];
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        ConvertTouchPoint(touch.position);
                        break;
                    case TouchPhase.Moved:
                        break;
                    case TouchPhase.Ended:
                        break;
                    default:
                        break;
                }
            }
        }
    }


    void ConvertTouchPoint(Vector3 touchPosition)
    {
        if (gameManager.gameMode != GameManager.GameMode.Playing)
            return;

        Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(touchPosition.x, touchPosition.y, firstScreenPosition.z));
        Ray ray = Camera.main.ScreenPointToRay(touchPosition);

        if (TouchObjectTransform)
        {
            // When this check fails, bounds keeps its value from an earlier call.
            if (TouchObjectTransform.GetComponent<BoxCollider>() != null)
                bounds = TouchObjectTransform.collider.bounds;
            else
                Debug.LogError("TouchObjectTransform collaidet is null!");
        }
        else
            Debug.LogError("TouchObjectTransform is not assigned!");

        if (bounds.IntersectRay(ray) && TapCount < TapCoinsBar.Count)
        {
            RaycastHit hitBox;

            if (Physics.Raycast(ray, out hitBox))
            {
                gameManager.SetTapZoneState(false);
                gameManager.SetZeroWait();

                float clickPointZ = hitBox.point.z;
            
                // Clamps the hit depth so a coin never lands in front of the target: a hit at z 2
                // with coinsPosition.z 5 drops the coin at z 5.
                if (clickPointZ < coinsPosition.z)
                {
                    clickPointZ = coinsPosition.z;
                }

                // The balance lives only in the label text, so it is parsed here and written back
                // below; non-numeric text makes Convert.ToInt32 throw.
                int playerCoins = System.Convert.ToInt32(scoreManager.CoinsCount.text);

                if (playerCoins > 0)
                {
                    playerCoins -= 1;
                    TapBarView();
                    scoreManager.CoinsCount.text = playerCoins.ToString();
                    CoinBase coin = coinManager.CreateCoin(0, 0, 0, new Vector3(worldPos.x, coinsPosition.y, clickPointZ), coinsRotation);

                    gameManager.AddCoin(coin);
                }
                else
                {
                    gameManager.ShopAlertView();
                }
            }
        }
    }

    void TapBarView()
    {
        // Index TapCount is in range because ConvertTouchPoint checks it against the bar count
        // first.
        TapCoinsBar[TapCount].spriteName = DisableBarImage;
        TapCount += 1;
    }


    //разпределяет очки по барам и включает их
    public IEnumerator EnableBar()
    {
        // Restores slots from the last used backwards, each pass starting a fresh coroutine after
        // the delay: with TapCount 3, slots 2, 1 and 0 re-enable at 0, 0.06 and 0.12 s.
        if (TapCount > 0)
        {
            EnableTapBarImage(TapCount);
            yield return new WaitForSeconds(0.06f);   
            if(TapCount > 0)
                StartCoroutine(EnableBar());
        }
    }

    void EnableTapBarImage(int index)
    {
        // Decrements first, so index - 1 is the most recently disabled slot.
        TapCount -= 1;
        TapCoinsBar[index - 1].spriteName = EnableBarImage;

        if (TapCount < 0)
            TapCount = 0;
    }
}
