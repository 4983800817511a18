/*
 * Holds a shader, its lightmap texture, an offset-and-scale vector and a lightmap index.
 */
using UnityEngine;

public struct ShaderLMDataStructure {
    public Shader _shader;
    public Texture _lightMap;
    public Vector4 _offsetAndScale;
    public int _lightMapIndex;
}
