/*
 * Declares mesh-baking options: where baked output goes and how lightmap UV2 data is handled.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DigitalOpus.MB.Core
{
    public enum MB_OutputOptions
    {
        bakeIntoPrefab,
        bakeMeshsInPlace,
        bakeTextureAtlasesOnly,
        bakeIntoSceneObject
    }

    /// <summary>
    /// The order differs from MB_OutputOptions, so the two enums can't be converted by their
    /// integer values.
    /// </summary>
    public enum MB2_OutputOptions
    {

        bakeIntoSceneObject,
        bakeMeshAssetsInPlace,
        bakeIntoPrefab,

    }
    public enum MB2_LightmapOptions
    {
        preserve_current_lightmapping,
        ignore_UV2,
        copy_UV2_unchanged,
        generate_new_UV2_layout
    }
}
