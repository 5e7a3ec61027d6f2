/*
 * Loads the Resources text asset named "Question" plus qType and parses it as XML. Each item
 * element becomes a Question with type 0, its question text, three answer texts and empty image
 * strings.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class QuestionParser : MonoBehaviour
{

    public QuestionParser()
    {

    }

    public List<Question> GetQuestionList(string qType)
    {
        List<Question> qList = new List<Question>();
        // If the resource is missing, xmlDoc is null and reading its text throws.
        TextAsset xmlDoc = (TextAsset)Resources.Load("Question" + qType);

        XmlDocument doc = new XmlDocument();
        // A null XmlResolver stops the document from fetching external resources such as DTDs.
        doc.XmlResolver = null;
        doc.LoadXml(xmlDoc.text);

        XmlNodeList nodes = doc.GetElementsByTagName("item");
        foreach (XmlNode node in nodes)
        {
            int questionType = 0;
            // Each item must have questionText and answer1Text to answer3Text children, or
            // indexing returns null and InnerText throws.
            string qText = node["questionText"].InnerText;
            string answer1 = node["answer1Text"].InnerText;
            string answer1Image = string.Empty;
            string answer2 = node["answer2Text"].InnerText;
            string answer2Image = string.Empty;
            string answer3 = node["answer3Text"].InnerText;
            string answer3Image = string.Empty;

            qList.Add(new Question(questionType, qText, answer1, answer1Image, answer2, answer2Image, answer3, answer3Image));
        }

        return qList;
    }
}
