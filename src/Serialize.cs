/*
 * Saves and restores the player's health, score and diamond counts as JSON in "SavedFile.save"
 * under Application.persistentDataPath. The values are copied to and from static fields on
 * ropetouch and RingMover.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class SerializationData
{
    /// <summary>
    /// JsonUtility writes these public fields. collectSaveData fills every field except speed.
    /// </summary>
    public int health, score, speed, totaldiamonds,leveldiamonds;
}

public class Serialize : MonoBehaviour {

    public static Serialize instance;
    void Start () {
        // Assigned in Start, so the static points at the last Serialize that started.
        instance = this;
    }
    public void savedata()
    {
        SerializationData data = collectSaveData();
        // Replaces any existing save file with the current values.
        File.WriteAllText (Application.persistentDataPath + "/SavedFile.save", JsonUtility.ToJson (data));
    }
    public void loaddata()
    {
        // With no file, the statics are left unchanged and only a log line is written.
        if (File.Exists (Application.persistentDataPath + "/SavedFile.save"))
        {
            SerializationData data = null;
            try
            {
                data = JsonUtility.FromJson<SerializationData>(File.ReadAllText(Application.persistentDataPath + "/SavedFile.save"));
            }
            catch (System.ArgumentException)
            {
                // Malformed JSON leaves data null, so the values below are not applied.
                Debug.Log("ERROR.... saved file could not be read");
            }
            if (data != null)
            {
                ropetouch.health = data.health;
                RingMover.score = data.score;
                ropetouch.totalDiamonds = data.totaldiamonds;
                ropetouch.levelDiamonds = data.leveldiamonds;
            }
        } 
        else
        {
            Debug.Log("ERROR.... file serialization doesnot exit ... script name ropetouch");
        }
    }
    SerializationData collectSaveData()
    {
        SerializationData sd = new SerializationData ();
        sd.health = ropetouch.health;
        sd.score = RingMover.score;
        sd.totaldiamonds = ropetouch.totalDiamonds;
        sd.leveldiamonds = ropetouch.levelDiamonds;
        return sd;
    }
}
