/*
 * Plain holder pairing a country code and name with its flag sprite.
 */
using UnityEngine;

public class DataFlag {
	public string countryCode;
	public string countryName;
	public Sprite flag;
	public DataFlag(){
	}
}
