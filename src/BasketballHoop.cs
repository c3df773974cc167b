using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class BasketballHoop : MonoBehaviour {

    /// <summary>
    /// Each ball is tracked at most once, and its entry is removed 0.5 s after it is created.
    /// </summary>
    public BallPhase    []  ballsInHoop = new BallPhase[0];
    public int  score = 0;
    public Text textScore;
  

    public void Start()
    {
        updateGUIScore();
    }

    // script for collision with desk
    public  void    OnCollisionWithDesk(Transform ball)
    {
        for(int i = 0; i < ballsInHoop.Length; i++)
        {
            // if already have trigger with this trigger
            if(ballsInHoop[i].ball == ball)
                return;
        }

        BallPhase   bph = new BallPhase();
        bph.isDeskCollision = true;
        bph.ball = ball;
        bph.setBH(this);
        ballsInHoop = DynamicArray.AddItemToArray(ballsInHoop, bph);
    }

    // trigger which check way of ball ; if ball pass all trigger - add score
    public  void    OnTriggerWithPart(Transform ball, int t_partID)
    {
        // check if one of ball is triggering
        for(int i = 0; i < ballsInHoop.Length; i++)
        {
            if(ballsInHoop[i].ball == ball)
            {
                // A tracked ball's zone hit goes to its phase, and any returned point is scored.
                addScore(ballsInHoop[i].OnTriggerPart(t_partID));
                return ;
            }
        }

        // if this is first part
        if(t_partID == 0)
        {
            BallPhase   bph = new BallPhase();
            bph.OnTriggerPart(t_partID);
            bph.ball = ball;
            bph.setBH(this);
            ballsInHoop = DynamicArray.AddItemToArray(ballsInHoop, bph);
        }
    }

    // add score for game
    void    addScore(int scoreToAdd)
    {
        score = score + scoreToAdd;
        updateGUIScore();
    }

    void    updateGUIScore()
    {
        // The left side is always "00". The score is padded to two digits, so 7 shows as "07" and
        // 123 as "123".
        textScore.text = "00" + " - " + score.ToString("00");
    }

    // calls coroutine do remove ball phase
    public  void    callStartCoroutine(BallPhase bh)
    {
        // The coroutine runs on the hoop because BallPhase is not a MonoBehaviour.
        StartCoroutine(bh.removeThisYield());
    }

    // remove ball phase 
    void    removeBallPhase(int phID)
    {
        ballsInHoop = DynamicArray.RemoveItemInArray(ballsInHoop, phID);
    }

    // remove current ball phase struct
    void    removeBallPhase(BallPhase ph)
    {
        for(int i = 0; i < ballsInHoop.Length; i ++)
        {
            if(ballsInHoop[i] == ph)
                removeBallPhase(i);
        }
    }

    // phase of current ball in hoop
    [System.Serializable]
    public  class   BallPhase
    {
        public BasketballHoop   BH;
        public Transform        ball;
        public int              partID; // 0 - up, 1 - center, 2 - bottom
        public bool             isDeskCollision = false;

        // trigger part and return value for score
        public  int    OnTriggerPart(int t_partID)
        {
            // Zones must be hit in the order 0, 1, 2. Hitting the top again resets progress, and
            // skipping the middle scores nothing. Only a bottom hit straight after the middle
            // returns 1.
            if(t_partID == 0)
                partID = 0;
            else if(t_partID == 1 && partID == 0)
                partID = 1;
            else if(t_partID == 2 && partID == 1)
            {
                partID = 2;
                // A ball that touched the desk scores the same 1 point as a clean pass.
                if (isDeskCollision) 
                    return 1;

                return 1;
            }

            return 0;
        }

        // set basketball hoop
        public  void    setBH(BasketballHoop bh)
        {
            BH = bh;
            // Removal is scheduled as soon as the hoop is set, which limits each record's life to
            // 0.5 s.
            removeThis();
        }

        // remove this ball phase
        public  void    removeThis()
        {
            BH.callStartCoroutine(this);
        }

        public  IEnumerator removeThisYield()
        {
            yield return new WaitForSeconds(0.5f);
            BH.removeBallPhase(this);
        }
    }
}
