/*
 * Saves one GameData object to a single file under Application.persistentDataPath with
 * BinaryFormatter and reads it back. It also holds a static run score and a table of tip strings.
 * saveData(info) writes the given progress, and saveData() overwrites the file with defaults.
 * getData restores the object through a binder that admits only GameData, and falls back to a new
 * default object when the file is missing or unreadable. GameData carries settings, score, lives
 * and six upgrade slots with their prices, while power groups three boost slots as parallel
 * arrays.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;

public static class DataSaver
{

    /// <summary>
    /// Static, so it survives scene loads; playerinfo.Awake copies it into realpoint.
    /// </summary>
    public static int score=0;
    public static string[] tips=new string[]{

          "TIP : THE ENERGY DOT'S IS YOUR SOURCE OF ENERGY !",
          "TIP : CHOOSE YOUR FAVORITE LEVELS FROM THE MENU !",
          "TIP : YOU CAN UPGRADE THE BOOST'S FROM THE STORE !",
          "TIP : STOCK BOOSTS FROM STORE TO USE THEM IN GAME !",
          "TIP : DODGE THROUGH THE OBSTACLES TO REACH THE DESTINATION !",
          "TIP : NOT INTERESTED IN ADS ? REMOVE ADS WITH JUST ONE CLICK !",
          "NOTE : YOU WILL NEED A THRESHOLD HEALTH FOR DOUBLE JUMP !",
          "NOTE : YOU CAN'T REVIVE IF YOU FELL OFF THE CLIFF !",
          "TIP : NOT ENOUGH POINTS ? PURCHASE THEM FROM STORE !",
          "TIP : MAKE ANY PURCHASES WITH THE POINTS YOU EARN !",
          "TIP : SLIDE FROM THE AIR TO LAND QUICKLY !",
          "NOTE : INCREASE SCREEN BRIGHTNESS FOR MORE VISIBLITY !",
          "NOTE : YOU CAN CARRY FORWARD SCORED POINTS TO THE NEXT LEVEL !",
          "TIP : YOU CAN'T REACH YOUR DESTINY WITHOUT STORE !",
      };

    /// <summary>
    /// FileMode.Create truncates an existing save, so each call replaces the whole file with info.
    /// </summary>
    public static void saveData(GameData info)
    {
        Debug.Log("Saving !!!");
        BinaryFormatter bf=new BinaryFormatter();
        FileStream file=new FileStream(Application.persistentDataPath + "/xbzyq29jsj089s.lostsoul",FileMode.Create);

        bf.Serialize(file,info);
        file.Close();
    }

    /// <summary>
    /// Writes a freshly constructed GameData, which resets settings, score, lives, upgrade levels
    /// and prices to the constructor defaults.
    /// </summary>
    public static void saveData()
    {
        GameData info=new GameData();
        BinaryFormatter bf=new BinaryFormatter();
        FileStream file=new FileStream(Application.persistentDataPath + "/xbzyq29jsj089s.lostsoul",FileMode.Create);

        bf.Serialize(file,info);
        file.Close();               
    }

    public static power newob()
    {
      return new power();
    }

    /// <summary>
    /// A missing file and any exception thrown while deserializing both yield a new default
    /// GameData; neither case writes anything to disk.
    /// </summary>
    public static GameData getData()
    {
        BinaryFormatter bf=new BinaryFormatter();
        bf.Binder=new GameDataBinder();
        if(File.Exists(Application.persistentDataPath + "/xbzyq29jsj089s.lostsoul"))
        {
            FileStream file=new FileStream(Application.persistentDataPath + "/xbzyq29jsj089s.lostsoul",FileMode.Open);
            GameData info;
            try
            {
              info=bf.Deserialize(file) as GameData;
            }
             catch(System.Exception exe)
             {
              file.Close();
              info=new GameData();
             }
            file.Close();
            return info;
        }
        Debug.Log("FILES DOESNOT EXIST");
        return new GameData();
    }

    /// <summary>
    /// Resolves only the exact full name of GameData. Any other type name in the stream throws
    /// SerializationException, which the catch in getData turns into a default object.
    /// </summary>
    sealed class GameDataBinder:SerializationBinder
    {
        public override System.Type BindToType(string assemblyName,string typeName)
        {
            if(typeName==typeof(GameData).FullName)
            {
                return typeof(GameData);
            }
            throw new SerializationException("Unexpected type in save file: "+typeName);
        }
    }

}

/// <summary>
/// Every array has three entries, so index i describes one boost across all seven arrays; the
/// constructor marks all three inactive.
/// </summary>
[System.Serializable]
public class power
{
   public GameObject[] obj=new GameObject[3];
   public Image[] filler=new Image[3];
   public float[] duration=new float[3];
   public float[] time=new float[3];
   public int[] no=new int[3];
   public bool[] isact=new bool[3];
   public int[] item=new int[3];

    public power()
    {
        isact[0]=false;
        isact[1]=false;
        isact[2]=false;
    }
 
}


[System.Serializable]
public class GameData
{
   public  bool music;
   public bool efx;
   public bool ads;
   public bool vibration;
   public bool autoplay;


   public float score;
   public float highscore;

   public int life;
   

   public int[] duration=new int[6];
   public int[] durationCost=new int[6];

   



  /// <summary>
  /// First-run defaults are ads on, music, effects and vibration on, autoplay off, five lives and
  /// upgrade level 0 in all six slots. durationCost holds each upgrade's starting price, which
  /// playerinfo.duration doubles after every purchase.
  /// </summary>
  public GameData()
  {
    ads=true;
    score=0;
    highscore=0;
    life=5;
    autoplay=false;
    vibration=true;
    music=true;
    efx=true;

	for(int i=0;i<duration.Length;i++)
	{
	duration[i]=0;
    }

    durationCost[0]=250;
	durationCost[1]=280;
	durationCost[2]=200;
	durationCost[3]=100;
	durationCost[4]=160;
	durationCost[5]=100;

  }

}
