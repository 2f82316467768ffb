/*
 * Represents one game tile. On Start it picks an icon texture from IconGameFace, using the index
 * Global.GetIDIConGameFace returns for the numeric GameID. On click, IDs 23 and 24 load their own
 * scenes directly. Any other ID sends a server-info request for that game and stores imgpath in
 * Global.GameAvatar.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemGame : MonoBehaviour
{
    public string GameID;
    public string Status;
    public string imgpath;

    public string NameGame;

	public int Kind;

    public float Version;

    public RawImage img;

    public MessageBox msgBox;
    public Texture[] IconGameFace;

    // Use this for initialization
    void Start()
    {
        img = GetComponent<RawImage>();
        // GameID must parse as an integer, and the returned index must fall within IconGameFace.
        img.texture = IconGameFace[Global.GetIDIConGameFace(int.Parse(GameID))];
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void Awake()
    {

    }

    public void GameClick()
    {

        switch (int.Parse(GameID))
        {
           case 23: //Gia Nhap Game Tien Doan

                   Loader.Load(Loader.Scene.GamePlayTIENDOAN);

                break;
            case 24: //Gia Nhap Game JackPot
                
                    Loader.Load(Loader.Scene.GamePlayJackpot);

                    break;
            // For other IDs no scene is loaded here; only the request is sent and the image path
            // is recorded.
            default:
                Global.clientGENERAL.SendGetInfoGameServer(int.Parse(GameID));
                Global.GameAvatar = imgpath;
                break;

        }
    }
}
