/*
 * Static tables of name strings, each read by array index, so an entry's position is its meaning
 * and reordering changes what a given index selects.
 */
using UnityEngine;

public class ItemIconName : MonoBehaviour
{

    /// <summary>
    /// Seven entries in a different order from item_IconName, so indices do not line up across the
    /// tables.
    /// </summary>
    public static readonly string[] skill_IconName = {
                                                     "buyitem_100run",
                                                     "boosterx3",
                                                     "shield_up_buy",
                                                     "hp_up_buy",
                                                     "booster_up_buy",
                                                     "money_up_buy",
                                                     "magnet_up_buy"};

    public static readonly string[] item_IconName = {"magnet_up_buy", 
                                                    "hp_up_buy", 
                                                    "booster_up_buy", 
                                                    "shield_up_buy", 
                                                    "money_up_buy", 
                                                    "buyitem_100run"};

    /// <summary>
    /// Matches item_IconName entry for entry except the last, which adds the _S suffix.
    /// </summary>
    public static readonly string[] itemView_IconName = {"magnet_up_buy", 
                                                    "hp_up_buy", 
                                                    "booster_up_buy", 
                                                    "shield_up_buy", 
                                                    "money_up_buy", 
                                                    "buyitem_100run_S"};
}
