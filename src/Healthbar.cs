using UnityEngine;
using UnityEngine.UI;

public class Healthbar : MonoBehaviour {
    public float MaxLife;
    public float CurrentLife;
    public Image Lifebar;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // The fill is the life fraction: 3 of 5 gives 0.6. MaxLife must be nonzero.
        Lifebar.fillAmount = CurrentLife / MaxLife;
    }
}
