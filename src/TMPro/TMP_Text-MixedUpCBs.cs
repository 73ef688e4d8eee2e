using UnityEngine;
using UnityEngine.Events;
using System;


namespace TMPro
{
    /// <summary>
    /// Structure defining the font weight pairs for a particular font style.
    /// </summary>
    [Serializable]
    public struct TMP_FontWeights
    {
        /// <summary>
        /// Being class-typed fields of a struct, both start as null until assigned.
        /// </summary>
        public TMP_FontAsset regularTypeface;
        public TMP_FontAsset italicTypeface;
    }



    public interface ITextElement
    {
        /// <summary>
        /// The material used to generate the Text's Geometry.
        /// This relates to (TMP_Text) implementation.
        /// </summary>
        Material sharedMaterial { get; }


        void Rebuild(UnityEngine.UI.CanvasUpdate update);

        /// <summary>
        /// Matches UnityEngine.Object.GetInstanceID, so Unity objects that implement this need no
        /// extra code.
        /// </summary>
        int GetInstanceID();
    }
}
