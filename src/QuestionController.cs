/*
 * Runs the crash quiz. On a crash it may pause the game and show a random question, with its three
 * answers shuffled onto buttons. The chosen answer decides whether the car is revived, sent back
 * to a checkpoint, or the game is lost. Questions are drawn without repeats until the list runs
 * empty and is reloaded. Start must run first, because it finds the SM sound manager and the Car
 * object that the other methods use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class QuestionController : MonoBehaviour
{
    public List<Question> questionList;
    public GameObject questionPanel;
    public Question currentQuestion;
    public string trueAnswer;
    public List<string> answers;
    /// <summary>
    /// Set true once a crash opens the panel, and never reset in this class, so every later crash
    /// skips the question.
    /// </summary>
    public bool crashFlag;
    /// <summary>
    /// Starts true and turns false after a correct answer to a crash question, so the car can be
    /// revived in place at most once.
    /// </summary>
    public bool crashQuestion;
    public Vector3 currentPos;
    GameObject carObject;
    SoundManager SM;

    public GoogleAnalyticsV3 googleAnalytics;

    // Use this for initialization
    void Start()
    {
        googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
        googleAnalytics.LogScreen(Application.loadedLevelName);
        crashFlag = false;
        crashQuestion = true;
        GetAllQuestions();
        SM = GameObject.Find("SM").GetComponent<SoundManager>();
        carObject = GameObject.Find("Car");
    }

    public void CrashEvents()
    {
        CarUserControl userControl = carObject.GetComponent<CarUserControl>();
        SM.PlaySound(3);
        // On the first crash the question opens if a revive is still allowed or a checkpoint
        // exists. Later crashes, or a first crash with neither, go straight to the checkpoint or
        // to a loss.
        if (!crashFlag)
        {
            if (crashQuestion||userControl.checkPointExist)
            {
                crashFlag = true;
                OpenQuestionPanel();
                return;
            }
        }
        if (userControl.checkPointExist)
        {
            userControl.LoadCheckPoint(false);
        }
        else
        {
            userControl.LoseGame();
        }
    }

    void GetAllQuestions()
    {
        questionList = new List<Question>();
        QuestionParser parser = new QuestionParser();
        questionList = parser.GetQuestionList("s");
        
        Debug.Log(questionList.Count);
    }

    void ResetQuestionList()
    {
        questionList = new List<Question>();
        QuestionParser parser = new QuestionParser();
        questionList = parser.GetQuestionList("s");
    }

    void SelectQuestion()
    {
        // Reloading an emptied list means questions repeat only after all of them have been asked,
        // because each drawn one is removed below.
        if (questionList.Count==0)
        {
            ResetQuestionList();
        }

       

        int randomIndex = Random.Range(0, questionList.Count);
        currentQuestion = questionList[randomIndex];
        questionList.RemoveAt(randomIndex);

        // In the data, answer1 is always the right one. Answers are compared by text after the
        // shuffle, so a duplicate of that text would also count as right.
        trueAnswer = currentQuestion.answer1;
        answers = new List<string>();
        answers.Add(currentQuestion.answer1);
        answers.Add(currentQuestion.answer2);
        answers.Add(currentQuestion.answer3);
        Shuffle(answers);

        questionPanel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = currentQuestion.QuestionText;
        questionPanel.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = answers[0];
        questionPanel.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = answers[1];
        questionPanel.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = answers[2];


        // Clearing the listeners first stops handlers from earlier questions piling up on the
        // reused buttons.
        questionPanel.transform.GetChild(1).GetComponent<Button>().onClick.RemoveAllListeners();
        questionPanel.transform.GetChild(2).GetComponent<Button>().onClick.RemoveAllListeners();
        questionPanel.transform.GetChild(3).GetComponent<Button>().onClick.RemoveAllListeners();
        // The lambdas read the answers field at click time, so they see the list for the question
        // on show.
        questionPanel.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(() => { AddClickEvent(answers[0]); });
        questionPanel.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() => { AddClickEvent(answers[1]); });
        questionPanel.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(() => { AddClickEvent(answers[2]); });
    }
    void AddClickEvent(string answer)
    {
        CarUserControl userControl = carObject.GetComponent<CarUserControl>();
        if (answer == trueAnswer)
        {
            SM.PlaySound(5);
            // Only a crash question answered while a revive is still allowed resets the car's
            // rotation and motion and turns its CarUserControl back on.
            if (crashFlag && crashQuestion)
            {
                carObject.transform.eulerAngles = Vector3.zero;
                carObject.GetComponent<CarUserControl>().enabled = true;
                carObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
                carObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                crashQuestion = false;
            }
            CloseQuestionPanel();
            userControl.LoadCheckPoint(true);
        }
        else
        {
            SM.PlaySound(7);
            CloseQuestionPanel();
            if (userControl.checkPointExist)
            {
                userControl.LoadCheckPoint(false);
            }
            else
            {
                userControl.LoseGame();
            }
        }
    }

    IEnumerator QuestionDelay(bool isTrue)
    {
        if (isTrue)
        {
        }
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Shuffles the list in place, from the end backward. With n at 3, k is drawn from 0 to 2 and
    /// swapped into slot 2, then drawn from 0 to 1 and swapped into slot 1. The % n changes
    /// nothing, because Next(0, n) already stays below n.
    /// </summary>
    public static void Shuffle<T>(IList<T> list)
    {
        int n = list.Count;
        System.Random rnd = new System.Random();
        while (n > 1)
        {
            int k = (rnd.Next(0, n) % n);
            n--;
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    public void OpenQuestionPanel()
    {
        SelectQuestion();
        // A time scale of 0 freezes physics and timed motion while the question is shown;
        // CloseQuestionPanel sets it back to 1.
        Time.timeScale = 0;
        questionPanel.GetComponent<Animator>().SetTrigger("Open");
        for (int x = 0; x < questionPanel.transform.childCount; x++)
        {
            questionPanel.transform.GetChild(x).gameObject.SetActive(true);
        }
    }

    public void CloseQuestionPanel()
    {
        Time.timeScale = 1;
        questionPanel.GetComponent<Animator>().SetTrigger("Close");
        for (int x = 0; x < questionPanel.transform.childCount; x++)
        {
            questionPanel.transform.GetChild(x).gameObject.SetActive(false);
        }
    }

    

    // Update is called once per frame
    void Update()
    {
        // The O and C keys open and close the panel by hand, outside the crash flow.
        if (Input.GetKeyDown(KeyCode.O))
        {
            OpenQuestionPanel();
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            CloseQuestionPanel();
        }
    }
}
