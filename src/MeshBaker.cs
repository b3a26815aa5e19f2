/*
 * Declares a filter for which objects to combine and a progress-report callback.
 */
using UnityEngine;
using DigitalOpus.MB.Core;

public enum MB_ObjsToCombineTypes
{
    prefabOnly,
    sceneObjOnly,
    dontCare
}

public delegate void ProgressUpdateDelegate(string msg, float progress);
