/*
 * Bakes the scene's DecorateItem children into the LevelDecorateConfig asset that
 * DecorateSpawnController reads at runtime.
 */
using UnityEngine;

public class LevelDecorateBuilder : MonoBehaviour
{
    public LevelDecorateConfig config;

    public void SaveData()
    {
        var items = GetComponentsInChildren<DecorateItem>();
        // The array is replaced wholesale, so entries from an earlier bake are discarded, and each
        // entry stores a world position.
        config.data = new ItemDecorate[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            var data = new ItemDecorate();
            data.item = items[i].itemObj;
            data.pos = items[i].transform.position;
            config.data[i] = data;
        }

        
    }
}
