/*
 * Singleton whose Init logs the call and takes a Firebase URL plus an optional callback for a
 * boolean result.
 */
using Firebase;
using System;
using UnityEngine;
public class FirebaseController : Singleton<FirebaseController> {
    private bool isInited;
    private int checkWaitTimeOut;
    public void Init(string FIREBASE_URL, Action<bool> OnInitComplete = null) {
        Debug.Log("+++ FirebaseController.Init()");
    }
    void InitializeFirebase(string FIREBASE_URL) {

    }

    /// <summary>
    /// Public field for a startup language loader.
    /// </summary>
    public Localization.StartupLanguageLoader startupLanguageLoader;
    private void InstanceStartupLanguageLoader() {

    }

    void TestPvPonPC() {
    }
}
