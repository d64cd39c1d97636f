  /*
   * Keeps a sprite together with its shared mesh and materials as a serialized asset, exposing
   * each through a read-only property beside a stored API version number.
   */
  using UnityEngine;
  
  namespace Anima2D
  {
      public class SpriteMesh : ScriptableObject
      {
          public const int api_version = 3;
          [SerializeField,HideInInspector]
          private int m_ApiVersion;      
          
          /// <summary>
          /// FormerlySerializedAs lets data saved under the old field name "sprite" still load into
          /// this field.
          /// </summary>
          [SerializeField]
          [UnityEngine.Serialization.FormerlySerializedAs("sprite")]
          private Sprite   m_Sprite;
  
          public Sprite sprite
          {
              get { return m_Sprite; }
          }
              
          [SerializeField]
          private Mesh     m_SharedMesh;
  
          public Mesh sharedMesh
          {
              get { return m_SharedMesh; }
          }
              
          [SerializeField]
          private Material[] m_SharedMaterials;
  
          public Material[] sharedMaterials
          {
              get { return m_SharedMaterials; }
          }
          
      }
  }
