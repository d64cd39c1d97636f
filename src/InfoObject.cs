/*
 * Fills one info entry with an icon sprite, a name and a description. Awake finds any reference
 * left unset in the inspector, and Setting writes each value but skips any target that is still
 * missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoObject : MonoBehaviour
{
    [SerializeField]
    private Image iCon;
    [SerializeField]
    private Text skillName;
    [SerializeField]
    private Text content;
    
	private void Awake()
    {
        if (iCon == null)
            iCon = GetComponentInChildren<Image>();
		if (skillName == null)
            skillName = transform.FindChild("Name").GetComponent<Text>();
		if (content == null)
            content = transform.FindChild("Content").GetComponent<Text>();
        
    }
	
    public void Setting( Sprite sprite, string skillName , string content )
    {
        if(iCon)
            iCon.sprite = sprite;
        if(this.skillName)
            this.skillName.text = skillName;
        if(this.content)
            this.content.text = content;
    }
}
