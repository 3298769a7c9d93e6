/*
 * Helper types for the editor and scene GUI: array field display options, debug message levels,
 * mouse buttons, and small interfaces for GUI elements, self-drawing properties and ordered
 * components.
 */
using UnityEngine;

namespace SETUtil
{
    public enum ArrayFieldOption
    {
        Default = 0,
        ShowAsLabels = 1,
        FixedSize = 4,
        NoClearButton = 8,
        /// <summary>
        /// PreviewOnly is 12, the same bits as FixedSize (4) plus NoClearButton (8), so the other
        /// values work as combinable bit flags.
        /// </summary>
        PreviewOnly = 12,
        NoIndex = 16,
        NoBoundries = 32,
    }

    public enum DebugPreference
    {
        Message = 0,
        Warning = 1,
        Error = 2,
    }
}

namespace SETUtil.Common.Types
{
    public enum MouseButton
    {
        Left = 0,
        Right = 1,
        Middle = 2,
    }
}

namespace SETUtil.SceneUI
{
    public interface iGUIElement
    {
        string text { get; set; }
        Vector3? position { get; set; }
        Rect? rect { get; set; }
        Color color { get; set; }
        FontStyle fontStyle { get; set; }
        GUIStyle guiStyle { get; }
    }
}

namespace SETUtil.Types
{
    public interface iDrawableProperty
    {
        void DrawAsProperty();
    }

    public interface iOrderedComponent
    {
        int OrderIndex();
    }
}
