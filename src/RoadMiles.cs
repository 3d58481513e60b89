/*
 * Runs a countdown of roadside mile markers. Set starts a level with a mile count. While enabled
 * and not paused, Update resets the marker to initialPos every spawnerRate seconds, shows the
 * remaining miles as digit sprites, reports progress to carGame and sends the marker down until
 * finalPos. On Set and on resume, a separate sprite countdown overlay plays.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class RoadMiles : MonoBehaviour
{
    public CarGame carGame;
    public float spawnerRate;
    public float velocityOfMiles;
    
    
    public Vector3 initialPos;
    public Vector3 finalPos;
    public Rigidbody2D rb2d;
    public GameObject countDownObj;
    public int countDownIndex;
    public float countDownSpeed;
    public float countDownRate;
    public SpriteRenderer countDownSprite;
    
    public GameObject singleNo;
    public SpriteRenderer singleNoSprite;
    public GameObject doubleNo;
    public SpriteRenderer doubleNoSprite1;
    public SpriteRenderer doubleNoSprite2;

    public List<float> milesVelocityList;
    public List<int> levelThreshhold;
    public List<Sprite> noList;
    float spawnerTime;

    
    
    
    bool milesEnabled;
    int noOfMiles;
    int milesProgressNo;
    int levelThreshholdIndex;
    bool milesResume;
    int countDownCurrentIndex;
    
    public void Set(int no)
    {
        milesEnabled = true;
        milesResume = true;
        noOfMiles = no;
        milesProgressNo = 0;
        levelThreshholdIndex = 0;
        // The first entry of milesVelocityList is the starting speed, so the list must not be
        // empty.
        velocityOfMiles = milesVelocityList[levelThreshholdIndex];
        StartCountDown();
    }

    public void StopMiles()
    {
        milesEnabled = false;
    }

    public void pauseMiles()
    {
        milesResume = false;
    }

    public void ResumeMiles()
    {
        milesResume = true;
        StartCountDown();
    }
    
    public void StartCountDown()
    {
        countDownCurrentIndex = countDownIndex;
        countDownSprite.sprite = noList[countDownCurrentIndex];
        countDownObj.SetActive(true);
        InvokeRepeating("CountShow",countDownSpeed,countDownRate);
    }

    public void CountShow()
    {
        // The decrement comes before the display, so a countDownIndex of 3 shows 3, 2 and 1, then
        // hides when the index reaches 0.
        countDownCurrentIndex -= 1;
        if (countDownCurrentIndex == 0)
        {
            countDownObj.SetActive(false);
            CancelInvoke("CountShow");
            return;
        }
        countDownSprite.sprite = noList[countDownCurrentIndex];
    }

    void Update()
    {
        // spawnerTime pushes each spawn spawnerRate seconds past the previous one.
        if (Time.time > spawnerTime && milesEnabled && milesResume)
        {
            spawnerTime = Time.time + spawnerRate;
            singleNo.SetActive(false);
            doubleNo.SetActive(false);
            transform.localPosition = initialPos;
            // Each digit indexes noList, so 47 shows noList[4] and noList[7].
            if (noOfMiles <= 9)
            {
                singleNo.SetActive(true);
                singleNoSprite.sprite = noList[noOfMiles];
            }
            else
            {
                doubleNo.SetActive(true);
                int tenDigit = noOfMiles / 10;
                int digit = noOfMiles % 10;

                doubleNoSprite1.sprite = noList[tenDigit];
                doubleNoSprite2.sprite = noList[digit];
            }

            carGame.NewMile(milesProgressNo);
            // The marker showing 0 is the last one; after it the level is reported complete and
            // spawning stops.
            if (noOfMiles == 0)
            {
                carGame.LevelMilesCompleted();
                milesEnabled = false;
            }            
            // Thresholds match the count of markers already spawned. With thresholds {5, 10},
            // progress 5 applies milesVelocityList[0] and progress 10 applies
            // milesVelocityList[1].
            if (levelThreshhold.Contains(milesProgressNo))
            {
                carGame.LevelThresholdAchived(levelThreshholdIndex);
                velocityOfMiles = milesVelocityList[levelThreshholdIndex];
                levelThreshholdIndex += 1;
            }
            rb2d.velocity = -(transform.up * velocityOfMiles);
            noOfMiles -= 1;
            milesProgressNo += 1;
        }

        // The marker is stopped by its vertical position only, and this check runs every frame
        // even when disabled or paused.
        if (transform.localPosition.y <= finalPos.y)
        {
            rb2d.velocity = Vector2.zero;
        }
    }
}
