  /*
   * Holds a serialized, inspector-hidden list of Pose assets on a component.
   */
  using UnityEngine;
  using System.Collections.Generic;
  
  namespace Anima2D
  {
      public class PoseManager : MonoBehaviour
      {
          [SerializeField, HideInInspector]
          List<Pose>      m_Poses = null;        
      }
  }
