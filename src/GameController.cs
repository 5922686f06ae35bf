/*
 * Runs a tap-the-heart game as a three-state machine that Update checks each frame. Awake waits
 * for a touch on the heart to begin. Start counts each touch as a point and speeds the heart up.
 * Lose shows the scores until a touch returns to Awake. Two coroutines run beside it: Timeout
 * counts the clock down once per second and ends the game at zero, and ClickTime reopens input
 * after each accepted touch. It drives the heart through HeartMove's shared static speed and its
 * buttons and text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    //Text//
    public Text Score;
    public Text TimeText;
    public Text Tutorial;
    public Text Steal;
    public Text MyheartText;
    public Text NowScore;
    public Text BestScore;
    //Text//
    public HeartMove MyHeart;
    public enum State
    {
        Awake, //Click State For Play Game
        Start, //PlayGame
        Lose, //When Game Over State
    }
    
    private int _scorenumber;
    private int _timenumber;
    /// <summary>
    /// Cleared on every accepted touch and set again by ClickTime after a short delay, so a touch
    /// that lasts several frames is counted only once.
    /// </summary>
    private bool _allowclick;
    private State _currentState;
    private void Start()
    {
        NowScore.gameObject.SetActive(false);
        BestScore.gameObject.SetActive(false);
        _allowclick = true;
        _scorenumber = 0;
        Score.text = _scorenumber.ToString();
        TimeText.gameObject.SetActive(false);
        _currentState = State.Awake;//This Game just will start when you click object(User must sure for play game)
    }

    IEnumerator ClickTime(float second)
    {
        yield return new WaitForSeconds(second);
        _allowclick = true;
    }

    /// <summary>
    /// The check is for exactly zero, and every point resets the clock to 10, so the game only ends
    /// after 10 ticks without a point; the loop then breaks and the coroutine finishes.
    /// </summary>
    IEnumerator Timeout(float second)//Time will minus when you can't get score 
    {
        while (true)
        {
            yield return new WaitForSeconds(second);
            _timenumber--;
            TimeText.text = _timenumber.ToString();
            if (_timenumber == 0)
            {
                LoseGame();
                break;
            }
        }
    }
    
    private void LoseGame()
    {
        NowScore.gameObject.SetActive(true);
        BestScore.gameObject.SetActive(true);
        NowScore.text = "Score : " + _scorenumber.ToString();
        // GetInt gives 0 when no best score has been stored yet, so the first game with at least
        // one point saves its score.
        int oldbest = PlayerPrefs.GetInt("Best");
        // Only a strictly higher score replaces the stored best, so a tie leaves it unchanged.
        if (oldbest < _scorenumber)
        {
            PlayerPrefs.SetInt("Best",_scorenumber);
            oldbest = _scorenumber;
        }
        BestScore.text = "Best : " + oldbest.ToString();
        TimeText.gameObject.SetActive(false);
        Steal.gameObject.SetActive(true);
        Steal.text = "LOSE";
        _currentState = State.Lose;
        // Setting the shared speed to 0 stops the heart's movement coroutine from moving it, and
        // the heart is put back at the origin.
        HeartMove.speed = 0;
        MyHeart.transform.position = new Vector3(0,0,0);
        MyHeart.StartText.gameObject.SetActive(true);
        MyHeart.StartText.text = "RePlay";
    }
    private void Update()
    {
        switch (_currentState)
        {
            case State.Awake:
                if (Toucher.Instance.CheckTouchObject("Heart") && _allowclick)
                {
                    _allowclick = false;
                    _currentState = State.Start;
                    TimeText.gameObject.SetActive(true);
                    Steal.gameObject.SetActive(false);
                    MyheartText.gameObject.SetActive(false);
                    MyHeart.PreBut.gameObject.SetActive(false);
                    MyHeart.NextBut.gameObject.SetActive(false);
                    // The heart starts at speed 5 and each point adds 2, so after three points it
                    // moves at 11.
                    HeartMove.speed = 5;
                    // Ten ticks of the one-second Timeout give the player 10 seconds to land the
                    // first point.
                    _timenumber = 10;
                    TimeText.text = _timenumber.ToString();
                    MyHeart.StartText.gameObject.SetActive(false);
                    // Timeout is started here, on each move from Awake to Start.
                    StartCoroutine(Timeout(1));
                    StartCoroutine(ClickTime(.2f));
                    }
                  
                break;
            
            case State.Start :
                if (Toucher.Instance.CheckTouchObject("Heart") && _allowclick)
                {
                    SoundController.Instance.PlayAudio(AudioKey.Tap);
                    _allowclick = false;
                    HeartMove.speed += 2;
                    _scorenumber++;
                    Score.text = _scorenumber.ToString();
                    // Each point resets the countdown to a full 10 seconds.
                    _timenumber = 10;
                    TimeText.text = _timenumber.ToString();
                    // These ranges match the bounds HeartMove bounces at, x from -3 to 3 and y
                    // from -5 to 5.
                    MyHeart.transform.position = new Vector3(MyPocket.Instance.MyRandom(-3, 3),
                        MyPocket.Instance.MyRandom(-5, 5), 0);
                    StartCoroutine(ClickTime(.2f));
                }

                break;
            case State.Lose:
                if (Toucher.Instance.CheckTouchObject("Heart") && _allowclick)
                {
                    NowScore.gameObject.SetActive(false);
                    BestScore.gameObject.SetActive(false);
                    _scorenumber = 0;
                    Score.text = _scorenumber.ToString();
                    _allowclick = false;
                    Steal.text = "Steal";
                    MyheartText.gameObject.SetActive(true);
                    // The style buttons come back only where a move is possible: Pre above the
                    // first style and Next below the last index, 5. This matches the rules
                    // HeartMove's NextStyle and PreStyle keep.
                    if (MyHeart.indexstyle > 0)
                    {
                        MyHeart.PreBut.gameObject.SetActive(true);
                    }

                    if (MyHeart.indexstyle < 5)
                    {
                        MyHeart.NextBut.gameObject.SetActive(true);
                    }

                    HeartMove.speed = 0;
                    MyHeart.StartText.text = "Start";
                    _currentState = State.Awake;
                    // This delay is much shorter than the 0.2 second used elsewhere, so input
                    // reopens almost at once for the touch that starts the next game.
                    StartCoroutine(ClickTime(.02f));
                }
                break;
        }
    }
}
