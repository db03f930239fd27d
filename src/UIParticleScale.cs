/*
 * Shrinks child particle systems on screens narrower than 16:9, scaling each one from the local
 * scale captured in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIParticleScale : MonoBehaviour
{
    private List<ScaleData> scaleDatas;

    private class ScaleData
    {
        public Transform transform;
        public Vector3 beginScale = Vector3.one;
    }

    void Awake()
    {
        scaleDatas = new List<ScaleData>();
        // Passing true includes inactive children, and their scales are recorded here before Start
        // can change them.
        var particleSystems = transform.GetComponentsInChildren<ParticleSystem>(true);
        foreach (var particle in particleSystems)
        {
            scaleDatas.Add(new ScaleData
            {
                transform = particle.transform,
                beginScale = particle.transform.localScale,
            });
        }
    }

    void Start()
    {
        float needScreenWidth = 1920f;
        float needScreenHeight = 1080f;

        float screenRadio = needScreenWidth/needScreenHeight;
        float radio = (float) Screen.width/Screen.height;
        foreach (var scaleData in scaleDatas)
        {
            // Skips systems destroyed between Awake and Start.
            if (scaleData.transform != null)
            {
                // For example, a 4:3 screen gives 1.333/1.778 = 0.75, so scales shrink to three
                // quarters. At 16:9 or wider, the captured scale is restored.
                if (radio < screenRadio)
                {
                    // 需要缩放
                    float scale = radio/screenRadio;
                    scaleData.transform.localScale = scaleData.beginScale*scale;
                }
                else
                {
                    scaleData.transform.localScale = scaleData.beginScale;
                }
            }
        }
    }
}
