// Stand-in for the store's purchase script (app-store billing). There is no store here: every
// purchase is refused as unpaid, and nothing is granted.
using UnityEngine;

public class Purchaser : MonoBehaviour
{
    public static Purchaser instace;

    void Awake()
    {
        instace = this;
    }

    public void BuyRemoveAds()
    {
        Refuse("RemoveAds");
    }

    public void BuyAllCars()
    {
        Refuse("AllCars");
    }

    void Refuse(string product)
    {
        Debug.Log("Purchase of " + product + " refused: not paid");
    }
}
