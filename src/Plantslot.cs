using UnityEngine;

/// <summary>
/// A plot of the field (PlantPanel). The seed it holds grows (ItemUI.Setitemplant) until its
/// Planttime has passed; then it leaves the plot and its material goes into the bag.
/// </summary>
public class Plantslot : Slot
{
    /// <summary>
    /// A seed put back by a load was not planted through ItemButton.plantfuntion, so the plot
    /// plants whatever it holds; a seed already growing keeps its time.
    /// </summary>
    void Update()
    {
        if (transform.childCount > 0)
        {
            transform.GetChild(0).GetComponent<ItemUI>().Setitemplant();
        }
    }
}
