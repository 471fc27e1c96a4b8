/*
 * Tracks elapsed level time and, at level end or game over, writes score and progress to
 * PlayerPrefs, submits a score through HeyzapLib, shows an interstitial ad and loads another
 * scene. Update keeps seconds, minutes and secondsInMinute current from the time since the level
 * loaded. NextLevel reads them to label the GUIText and to compute points. VidaEnfermo calls
 * GameOver by name through SendMessage.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Timer : MonoBehaviour
{
    private long seconds;

    private long minutes;

    private long secondsInMinute;

    private int pointsInt;

    private int pointsAcu;

    private int puntuacionFinal;

    private bool ultimoNivel = false;

    public Timer()
    {
    }

    public virtual void Start()
    {
        // The time label stays hidden until NextLevel fills it in.
        guiText.enabled = false;
    }

    public virtual void Update()
    {
        // Truncates to whole seconds, then splits them: 135 s gives minutes 2 and secondsInMinute
        // 15.
        seconds = (long) Time.timeSinceLevelLoad;
        minutes = seconds / 60;
        secondsInMinute = seconds - minutes * 60;
    }

    public virtual IEnumerator GameOver()
    {
        puntuacionFinal = PlayerPrefs.GetInt("puntos");

        // Sends the points stored from the last finished level.
        HeyzapLib.submitScore(puntuacionFinal.ToString(),puntuacionFinal + " points",HeyZapControl.LeaderboardID);

        // WaitForSeconds counts scaled time, so after the 0.1 timeScale set at game over these 0.2
        // s and 0.5 s waits last about 2 s and 5 s of real time.
        yield return new WaitForSeconds(0.2f);
        InterstitialControl.ShowDoubleAd();
        yield return new WaitForSeconds(0.5f);


        // Resetting equipo to 0 means VidaEnfermo applies no reduction to life loss on the next
        // run.
        PlayerPrefs.SetInt("equipo",0);
        PlayerPrefs.Save();
        Application.LoadLevel(1);
    }

    public virtual void scoreReported( bool success  )
    {
    }

    public virtual IEnumerator NextLevel()
    {
    	guiText.enabled = true;
        // Seconds below 10 get a padding zero, so 2 min 5 s shows 02:05 min.
        if (secondsInMinute < 10)
        {
            guiText.text = "0" + minutes + ":0" + secondsInMinute + " min";
        }
        else
        {
            guiText.text = "0" + minutes + ":" + secondsInMinute + " min";
        }
        // Scenes named 1 to 6 give a base bonus of 100 times the level number and unlock the
        // following level in the level key. The less-than checks keep an unlock that is already
        // higher: finishing scene 2 with level already 5 leaves it at 5.
        string nivelActual = Application.loadedLevelName;
        if (nivelActual == "1")
        {
            if (PlayerPrefs.GetInt("level") < 3)
            {
                PlayerPrefs.SetInt("level",2);
            }
            pointsAcu = 100;
        }
        else
        {
            if (nivelActual == "2")
            {
                if (PlayerPrefs.GetInt("level") < 4)
                {
                    PlayerPrefs.SetInt("level",3);
                }
                pointsAcu = 200;
            }
            else
            {
                if (nivelActual == "3")
                {
                    if (PlayerPrefs.GetInt("level") < 5)
                    {
                        PlayerPrefs.SetInt("level",4);
                    }
                    pointsAcu = 300;
                }
                else
                {
                    if (nivelActual == "4")
                    {
                        if (PlayerPrefs.GetInt("level") < 6)
                        {
                            PlayerPrefs.SetInt("level",5);
                        }
                        pointsAcu = 400;
                    }
                    else
                    {
                        if (nivelActual == "5")
                        {
                            
                            PlayerPrefs.SetInt("level",6);
                            pointsAcu = 500;
                        }
                        else
                        {
                            if (nivelActual == "6")
                            {
                                PlayerPrefs.SetInt("level",6);
                                pointsAcu = 600;
                            
                            	// Scene 6 is the last, so this flag sends play back to scene index
                            	// 1 instead of the next index.
                            	ultimoNivel = true;
                                
                            }
                        }
                    }
                }
            }
        }
        pointsInt = Mathf.RoundToInt(seconds);
        // With integer division, 95 seconds gives 1 / 95 = 0, so pointsInt becomes 100 and the
        // stored total after scene 3 is 400.
        pointsInt = 1 / pointsInt + 100;
        pointsInt = Mathf.RoundToInt(pointsInt);
        // The total stored under puntos is what GameOver later reads back and submits.
        PlayerPrefs.SetInt("puntos",pointsInt + pointsAcu);
        PlayerPrefs.SetInt("equipo",0);
        PlayerPrefs.Save();
        puntuacionFinal = PlayerPrefs.GetInt("puntos");
  
        HeyzapLib.submitScore((pointsInt + pointsAcu).ToString(),(pointsInt + pointsAcu) + " points",HeyZapControl.LeaderboardID);

        yield return new WaitForSeconds(0.2f);
        InterstitialControl.ShowDoubleAd();
        yield return new WaitForSeconds(0.5f);

        if(ultimoNivel == false)
        {
          Application.LoadLevel(Application.loadedLevel+1);
        }
        else
        {
          Application.LoadLevel(1);
        }
    }

    public virtual void Main()
    {
    }
}
