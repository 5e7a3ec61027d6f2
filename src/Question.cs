/*
 * Holds one quiz question: a type number, the question text, and three answer texts that each have
 * an image string. It is filled through the full constructor or field by field. Each property
 * reads and writes its matching public field directly, so the fields and properties hold the same
 * data.
 */
using UnityEngine;

public class Question {

    public int questionType;
    public string questionText;
    public string answer1;
    public string answer1Image;
    public string answer2;
    public string answer2Image;
    public string answer3;
    public string answer3Image;

    /// <summary>
    /// Leaves every string null and questionType at 0 until something sets them.
    /// </summary>
    public Question() { }


    /// <summary>
    /// QuestionParser passes 0 for the type and empty strings for all three images.
    /// </summary>
    public Question(int questionType, string questionText, string answer1, string answer1Image,string answer2, string answer2Image, string answer3, string answer3Image)
    {
        this.questionType = questionType;
        this.questionText = questionText;
        this.answer1 = answer1;
        this.answer1Image = answer1Image;
        this.answer2 = answer2;
        this.answer2Image = answer2Image;
        this.answer3 = answer3;
        this.answer3Image = answer3Image;
    }

    public int QuestionType
    {
        get { return questionType; }
        set { questionType = value; }
    }

    public string QuestionText
    {
        get { return questionText; }
        set { questionText = value; }
    }

    public string Answer1Text
    {
        get { return answer1; }
        set { answer1 = value; }
    }

    public string Answer1Image
    {
        get { return answer1Image; }
        set { answer1Image = value; }
    }

    public string Answer2
    {
        get { return answer2; }
        set { answer2 = value; }
    }
    public string Answer2Image
    {
        get { return answer2Image; }
        set { answer2Image = value; }
    }
    public string Answer3
    {
        get { return answer3; }
        set { answer3 = value; }
    }
    public string Answer3Image
    {
        get { return answer3Image; }
        set { answer3Image = value; }
    }

}
