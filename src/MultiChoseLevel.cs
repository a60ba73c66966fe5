/*
 * Adds no members; it only gains Singleton's Instance lookup and Awake registration.
 */
using UnityEngine;
using UnityEngine.UI;
using Localization;

public class MultiChoseLevel : Singleton<MultiChoseLevel>{


}
