/*
 * Adds no members of its own, so all of its behaviour comes from Armor.
 */
using UnityEngine;

public class Tank : Armor
{

}
