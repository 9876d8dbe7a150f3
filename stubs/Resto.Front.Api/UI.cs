// Stand-in for the host's plug-in API (Resto.Front.Api.V7): the view manager and its dialog settings; see README.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Resto.Front.Api.Data.View;

namespace Resto.Front.Api.UI
{
    public interface IViewManager
    {
        IInputDialogResult ShowExtendedInputDialog(string title, string hint, ExtendedInputDialogSettings settings);

        IInputDialogResult ShowInputDialog(string title, InputDialogTypes type, int? initialValue = null);

        int ShowChooserPopup(string title, IList<string> input, int selectedItemIndex = -1, ButtonWidth buttonWidth = ButtonWidth.Normal);

        void ShowErrorPopup(string message);

        void ShowOkPopup(string title, string message);

        string ShowKeyboard(string title, string initialText = "", bool isMultiline = true, int maxLength = 2147483647, bool capitalize = false, bool isPassword = false);
    }

    [Serializable]
    public class ExtendedInputDialogSettings : ISerializable
    {
        public ExtendedInputDialogSettings()
        {
        }

        protected ExtendedInputDialogSettings(SerializationInfo info, StreamingContext context)
        {
            EnableBarcode = info.GetBoolean(nameof(EnableBarcode));
            EnableCardSlider = info.GetBoolean(nameof(EnableCardSlider));
            EnablePhone = info.GetBoolean(nameof(EnablePhone));
            TabTitleBarcode = info.GetString(nameof(TabTitleBarcode));
            TabTitlePhone = info.GetString(nameof(TabTitlePhone));
        }

        public bool EnableBarcode { get; set; }

        public bool EnableCardSlider { get; set; }

        public bool EnablePhone { get; set; }

        public string TabTitleBarcode { get; set; }

        public string TabTitlePhone { get; set; }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(EnableBarcode), EnableBarcode);
            info.AddValue(nameof(EnableCardSlider), EnableCardSlider);
            info.AddValue(nameof(EnablePhone), EnablePhone);
            info.AddValue(nameof(TabTitleBarcode), TabTitleBarcode);
            info.AddValue(nameof(TabTitlePhone), TabTitlePhone);
        }
    }

    public enum ButtonWidth
    {
        Wider = 1,
        Wide = 2,
        Normal = 3,
        Narrow = 4,
        Narrower = 5,
        Supernarrow = 6,
        Default = 3,
    }
}
