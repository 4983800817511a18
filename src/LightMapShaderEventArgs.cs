/*
 * Handler signature taking a sender GameObject and its shader lightmap data.
 */
using UnityEngine;

public delegate void LightMapShaderEventHandler(GameObject sender, ShaderLMDataStructure shaderData);
