/*
 * Camera post-process for each rendered frame. The image is first merged with
 * _outlinedRenderTexture through _mergeMaterial into a temporary texture. It is then copied to the
 * destination through the colour filter, through the glitch material, or unchanged. The colour
 * filter wins when both flags are on. Update animates hue and gamma while filtering is on, and
 * Reset, called from Start, turns both effects off.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PostEffect : MonoBehaviour
{
    bool DoGlitch = false;
    bool DoColorFiltering = false;
    float _hue, _sat, _val, _gamma;
    float _huespeed, _gammaspeed, wavestrength, wavestrengthspeed;
    [SerializeField] Material _glitchMaterial, _mergeMaterial;
    [SerializeField] RenderTexture _outlinedRenderTexture;
    [SerializeField] Material _filterMaterial;

    // レンダリング画像が描画された後に呼び出される。
    void OnRenderImage(RenderTexture source, RenderTexture dest)
    {
        // Released at the end of this same call, so no texture outlives the frame.
        RenderTexture merged = RenderTexture.GetTemporary(Screen.width, Screen.height);
        _mergeMaterial.SetTexture("_SubTex", _outlinedRenderTexture);
        Graphics.Blit(source, merged, _mergeMaterial);
        if (DoColorFiltering)
        {
            _filterMaterial.SetFloat("_Hue", _hue);
            _filterMaterial.SetFloat("_Sat", _sat);
            _filterMaterial.SetFloat("_Val", _val);
            _filterMaterial.SetFloat("_Gamma", _gamma);
            // Twice one pixel's size in UV units; on a 1920-wide screen, x is 2/1920.
            _filterMaterial.SetVector("_PixelSize", new Vector4(1.0f / Screen.width * 2, 1.0f / Screen.height * 2, 0, 0));
            _filterMaterial.SetFloat("_WaveStrength", wavestrength);
            Graphics.Blit(merged, dest, _filterMaterial);
            // Grows by wavestrengthspeed each rendered frame until it reaches 1; at 0.003 that
            // takes about 334 frames and may end slightly above 1.
            if (wavestrength < 1f)
            {
                wavestrength += wavestrengthspeed;
            }
        }
        else if (DoGlitch)
        {
            Graphics.Blit(merged, dest, _glitchMaterial);
        }
        else
        {
            Graphics.Blit(merged, dest);
        }
        RenderTexture.ReleaseTemporary(merged);
    }

    void Start()
    {
        Reset();
    }

    void Update()
    {
        if (DoColorFiltering)
        {
            _hue += _huespeed;
            _gamma += _gammaspeed;
            // Flipping direction whenever gamma leaves the 1 to 2 range makes it bounce there,
            // while hue keeps growing without a bound.
            if (_gamma > 2 || _gamma < 1)
            {
                _gammaspeed *= -1;
            }
        }
    }

    public void Reset()
    {
        // Only Reset zeroes the wave, because SetFilter leaves wavestrength as it is.
        wavestrength = 0f;
        this.SetGlitch(false);
        this.SetFilter(false, 0f, 0f, 0f, 1f);
    }

    public void SetGlitch(bool enabled)
    {
        DoGlitch = enabled;
    }

    public void SetFilter(bool enabled, float hue = 0f, float sat = 0f, float val = 0f, float gamma = 1f)
    {
        DoColorFiltering = enabled;
        _hue = hue;
        _sat = sat;
        _val = val;
        _gamma = gamma;
        wavestrengthspeed = 3.0f / 1000.0f;
        // Disabling also zeroes both speeds, so a later enable stays static until
        // SetFilterAnimation is called.
        if (!enabled)
        {
            this.SetFilterAnimation(0f, 0f);
        }
    }

    public void SetFilterAnimation(float huespeed, float gammaspeed)
    {
        _huespeed = huespeed;
        _gammaspeed = gammaspeed;
    }
}
