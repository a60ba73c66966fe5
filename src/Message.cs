/*
 * Serializable message with a type number. Content and Url start as empty strings, so a fresh
 * instance never holds null in them.
 */
using System;
using UnityEngine;

[Serializable]
public class Message
{
   public int type;
   public string Content = string.Empty;
   public string Url = string.Empty;
}
