/*
 * Shows one number cell for betting. Update takes the number from the GameObject name, shows it
 * and shows the X overlay while isFull is set. A click opens the bet dialog for this number and
 * kind unless the cell is full.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumXS : MonoBehaviour
{
    public string Num = "00";
    public int KindBet;
    public bool isFull;
    public double TotalBet;
    public GamePlayTIENDOAN gameplayTienDoan;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The name is read on every frame, so "NumXS07" shows "07".
        Num = name.Replace("NumXS", "");
        transform.Find("Text").GetComponent<Text>().text = Num;
        transform.Find("X_img").gameObject.SetActive(isFull);
    }

    /// <summary>
    /// Clears the full flag and the running stake.
    /// </summary>
    public void Reset()
    {
        isFull = false;
        TotalBet = 0;
    }

    public void ItemClick()
    {
        if(isFull)
        {
            gameplayTienDoan.Notice("Không thể chọn số này.");
            return;
        }
        // The dialog is shown before ParseData fills it with this number and KindBet.
        gameplayTienDoan.SeleclBetXSDlg.Show();
        gameplayTienDoan.SeleclBetXSDlg.ParseData(Num, KindBet);
    }
}
