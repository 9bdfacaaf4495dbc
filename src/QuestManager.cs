using SFML.Graphics;
using SFML.System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Represent the backing array of all quest, that will be advanced,
/// based on interactins event inside of the game loop
/// </summary>

public class QuestManager
{
   //single instance of the Questmanager
   
   



    private Dictionary<string, bool> questStatus;
    private Dictionary<string, string> quests;

    private string filePath = "./assets/quests.txt";

    private static readonly QuestManager instance = new QuestManager();
    public static QuestManager Instance => instance;

    /// <summary>
    /// Empties quests.txt at startup, so the file lists only quests added in this run.
    /// </summary>
    private QuestManager()
    {
        questStatus = new Dictionary<string, bool>();
        quests = new Dictionary<string, string>();
        if (File.Exists(filePath))
        {
            File.WriteAllText(filePath, string.Empty);

        }

    }

    /// <summary>
    /// A repeated name is ignored and not written again. Each new description is appended as one
    /// line.
    /// </summary>
    public void AddQuest(string name, string description)
    {
        if (!quests.ContainsKey(name))
        {
            quests.Add(name, description);
            questStatus.Add(name, false);

            using (StreamWriter sw = new StreamWriter(filePath, true))

            {

                sw.WriteLine(description);

            }
        }
        
    }

    /// <summary>
    /// Throws KeyNotFoundException for a name that was never added.
    /// </summary>
    public bool CheckQuestStatus(string name)
    {

        return questStatus[name];
    }

    /// <summary>
    /// Setting an unknown name creates its status entry. A later AddQuest for that name would then
    /// throw on questStatus.Add.
    /// </summary>
    public void SetQuestStatus(string name, bool done)
    {
        questStatus[name] = done;
    }



}
