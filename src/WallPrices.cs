/*
 * Shop button handler that copies its chosen wall index and price into the GameManager and turns
 * on placing mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class WallPrices : MonoBehaviour
{
    public GameManager _GameManager;

    public int wallValue;
    public int choosenValue;
    public int choosenPrice;

    public void WallPicked()
    {
        _GameManager.isWallSpawning = true;
        _GameManager.canSellWall = false;
        _GameManager.choosenWall = choosenValue;
        _GameManager.price = choosenPrice;
        // Called last, because it reads the choosenWall value just written.
        _GameManager.WallOption();
    }

}
