/*
 * Shows the stored count of one cube type. OpenCube passes this config and count to the shared
 * open-box panel and activates it. After a cube is spent, PanelOpenBoxController.OpenBox calls
 * UpdateCubeInfo on every GameCube.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
public class GameCube : MonoBehaviour
{
    public CubeObject config;
    public SkeletonGraphic skeletonGraphic;

    public Text textNumberCube;

    public PanelBoxesController controller;

    private int numberCube;

    // Use this for initialization
    void Start()
    {
        UpdateCubeInfo();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void UpdateCubeInfo()
    {
        numberCube = LWDataManager.GetNumberCube(config.idCube);
        textNumberCube.text = numberCube + string.Empty;
    }
    public void OpenCube()
    {

        // Uses the count cached by the last UpdateCubeInfo, not a fresh read.
        controller.panelOpenBox.SetupData(config,numberCube);
        controller.panelOpenBox.gameObject.SetActive(true);

    }
}
