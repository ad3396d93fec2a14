/*
 * Start fetches SaveLoad from the main camera and loads progress. A false level30Unlocked puts
 * m_Sprite on this Image and deactivates ImageButton; true leaves the display unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetImage30 : MonoBehaviour
{
    public Camera mainCamera;
    SaveLoad saveLoad;

    Image m_Image;
    public Sprite m_Sprite;
    public GameObject ImageButton;

    void Start()
    {
        saveLoad = mainCamera.GetComponent<SaveLoad>();

        saveLoad.Load();

        m_Image = GetComponent<Image>();

        if (DataScript.data.level30Unlocked == false)
        {
            m_Image.sprite = m_Sprite;
            ImageButton.SetActive(false);
        }
    }

    void Update()
    {
    }
}
