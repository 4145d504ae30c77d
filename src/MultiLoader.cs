/*
 * Fills two loader images together from empty over LoadTime seconds while active; Activate and
 * Deactivate both reset them to empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiLoader : MonoBehaviour {
    public Image InternalLoader;

    public Image ExternalLoader;

    public float LoadTime = 2f;

    private bool isActive;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if(isActive)
        {
            // With LoadTime 2, each frame adds deltaTime / 2, so both bars are full after two
            // seconds.
            InternalLoader.fillAmount += Time.deltaTime / LoadTime;
            ExternalLoader.fillAmount += Time.deltaTime / LoadTime;
        }

    }

    public void Activate()
    {
        isActive = true;

        InternalLoader.fillAmount = 0;
        ExternalLoader.fillAmount = 0;
    }

    public void Deactivate()
    {
        isActive = false;

        InternalLoader.fillAmount = 0;
        ExternalLoader.fillAmount = 0;
    }
}
