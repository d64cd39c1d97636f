  /*
   * Stores a serialized pose as a list of entries, each holding a path with the local position,
   * rotation and scale recorded for it.
   */
  using UnityEngine;
  using System;
  using System.Collections.Generic;
  
  namespace Anima2D
  {
      public class Pose : ScriptableObject
      {
          [Serializable]
          public class PoseEntry
          {
              public string        path;
              public Vector3       localPosition;
              public Quaternion    localRotation;
              public Vector3       localScale;
          }
          
          [SerializeField]
          List<PoseEntry>        m_PoseEntries;
      }
  }  
