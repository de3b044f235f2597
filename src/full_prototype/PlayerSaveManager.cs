using UnityEngine;

[System.Serializable]
public class PlayerSaveManager : MonoBehaviour
{
    /// <summary>
    /// The player save manager. Use it to save and load the player and his inventory from SaveablePlayer
    /// </summary>
	[System.NonSerialized]
    public static PlayerSaveManager instance;

    public PlayerSaveManager()
    {
    }

    public virtual void OnApplicationQuit()
    {
        instance = null;
    }

    public virtual void Awake()
    {
        if (instance)
            Object.DestroyImmediate(gameObject);
        else
        {
            Object.DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    public virtual void Update()
    {
        if (GameStateMachine.instance && PlayerPrefsX.GetBool("Load", false))
        {
            PlayerPrefsX.SetBool("Load", false);
            LoadGame();
        }
    }

    public virtual void SaveGame()
    {
        var saveableObject = GameObject.Find("Player");
        byte[] objectTreeAsBytes = LevelSerializer.SaveObjectTree(saveableObject); //Saves all of the components of the player into an array of bytes
        string saveablePlayerAsBase64 = System.Convert.ToBase64String(objectTreeAsBytes); //encodes the array of bytes as a string in Base64
        PlayerPrefs.SetString("PlayerData", saveablePlayerAsBase64); //stores the string in PlayerPrefs
    }

    public virtual void LoadGame()
    {
        string saveablePlayerAsBase64 = PlayerPrefs.GetString("PlayerData", string.Empty);//load everything from my file
        if (!AbleToLoad()) return;
        if (TutorialGUI.instance)
            TutorialGUI.instance.SetStateDone();
        byte[] objectTreeAsBytes = System.Convert.FromBase64String(saveablePlayerAsBase64);
        LevelSerializer.LoadObjectTree(objectTreeAsBytes, delegate { SetupLoadedPlayer(); }); 
    }

    public virtual bool AbleToLoad()
    {
        var hasData = PlayerPrefs.GetString ("PlayerData", string.Empty);
        return (!string.IsNullOrEmpty(hasData)) ;
    }

    private void SetupLoadedPlayer()
    {
        var inventory = (InventoryControl)GameObject.Find("Player").GetComponent(typeof(InventoryControl));
        inventory.SetupLoadedPlayer();    
    }

    public virtual void Main()
    {
        instance = FindObjectOfType(typeof(PlayerSaveManager)) as PlayerSaveManager;
        if (instance == null){Debug.Log("Could not locate a PlayerSaveManager object. \n" +
                "You must have exactly one PlayerSaveManager in the scene.");}
    }
}
