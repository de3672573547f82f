/*
 * Counts collected items and shows the running count in a UI label.
 */
using UnityEngine;
using UnityEngine.UI;


public class Inventory : MonoBehaviour
{

    public Text itemCountLabel;

    public int itemCount;

    public void addItem()
    {
        itemCount++;
        itemCountLabel.text = itemCount.ToString();
    }


}
