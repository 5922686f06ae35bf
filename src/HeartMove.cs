/*
 * Moves the heart sprite diagonally and bounces it inside a box of x from -3 to 3 and y from -5 to
 * 5. Its speed is a static field shared with GameController, which sets it. Next and Pre buttons
 * page through the HeartStyle sprites and are hidden at each end of the range.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class HeartMove : MonoBehaviour
{
    /// <summary>
    /// Static, so one value is shared by every HeartMove; a value of 0 keeps the heart still.
    /// </summary>
    public static float speed;
    public Vector3 direction;
    [SerializeField] 
    private SpriteRenderer _Spriterender;
    /// <summary>
    /// Needs at least six sprites, since indexstyle can reach 5.
    /// </summary>
    public Sprite[] HeartStyle;
    public int indexstyle;
    public Button NextBut;
    public Button PreBut;
    public Text StartText;
    // Start is called before the first frame update
    void Start()
    {
        direction = new Vector3(1, 1, 0);
        speed = 0;
        indexstyle = 0;
        // The movement loop runs for the object's whole life; the heart only stands still while
        // speed is 0.
        StartCoroutine(HeartMoveMethod(0.02f));
        PreBut.gameObject.SetActive(false);
        NextBut.onClick.AddListener(NextMethod);
        PreBut.onClick.AddListener(PreMethod);
    }

    void NextMethod()
    {
        Debug.Log("Next");
        SoundController.Instance.PlayAudio(AudioKey.Tap);
        NextStyle();
    }

    void PreMethod()
    {
        Debug.Log("Pre");
        SoundController.Instance.PlayAudio(AudioKey.Tap);
        PreStyle();
    }
    public void NextStyle()
    {
        indexstyle++;
        // Reaching index 5 hides Next, and leaving index 0 shows Pre again. While only the buttons
        // call these methods, indexstyle stays within 0 to 5.
        if (indexstyle == 5)
        {
            NextBut.gameObject.SetActive(false);
        }

        if (indexstyle == 1)
        {
            PreBut.gameObject.SetActive(true);
        }
        _Spriterender.sprite = HeartStyle[indexstyle];
    }

    public void PreStyle()
    {
        indexstyle--;
        if (indexstyle == 4)
        {
            NextBut.gameObject.SetActive(true);
        }

        if (indexstyle == 0)
        {
            PreBut.gameObject.SetActive(false);
        }
        _Spriterender.sprite = HeartStyle[indexstyle];
    }

    void LimitHeart()
    {
        if (transform.position.x >= 3)
        {
            // Only this axis flips sign, so the heart reflects off the wall and keeps its other
            // component.
            direction = new Vector3(-1, direction.y,direction.z);
        }else if (transform.position.x <= -3)
        {
            direction = new Vector3(1, direction.y, direction.z);
        }

        if (transform.position.y >= 5)
        {
            direction = new Vector3(direction.x, -1, direction.z);
        }else if (transform.position.y <= -5)
        {
            direction = new Vector3(direction.x, 1, direction.z);
        }
    }

    IEnumerator HeartMoveMethod(float second)
    {
        float last = Time.time;
        while (true)
        {
            yield return new WaitForSeconds(second);
            // Scaling by the time since the last step ties movement to seconds, not to the wait:
            // at speed 5 with a 0.02 second step, each axis moves about 0.1.
            transform.position += direction * speed * (Time.time - last);
            last = Time.time;
            // The bounds check runs after the move, so the heart can pass a bound slightly before
            // it turns back.
            LimitHeart();
        }
    }

}
