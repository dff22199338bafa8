/*
 * Describes an error popup: header, message, optional sub-header, up to three action buttons and a
 * close button, each button with a label, visibility flag, auto-close flag and callback. Callers
 * start from Create, which fills default header and message keys, then chain the extension
 * methods. Each method changes the same instance and returns it typed as T, so subclasses such as
 * RewardErrorDataVO keep their own type through the chain. DisposeSelf drops every callback
 * reference before the base disposal runs.
 */
using System;
using UnityEngine;
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
    public class GenericErrorDataVO : KAbstractDataVO {
        //	Header
        public string HeaderKey = string.Empty;

        //	Message
        public string MessageKey = string.Empty;

        //	Sub Header
        public string SubHeaderKey = string.Empty;
        public bool ShouldShowSubHeader;

        //	Action Button One
        public string ActionKeyOne = string.Empty;
        public bool ShouldShowActionBtnOne;
        public bool AutoCloseActionBtnOne = false;
        public Action ActionCallbackOne = null;

        //	Action Button Two
        public string ActionKeyTwo = string.Empty;
        public bool ShouldShowActionBtnTwo;
        public bool AutoCloseActionBtnTwo = false;
        public Action ActionCallbackTwo = null;

        //	Action Button Three
        public string ActionKeyThree = string.Empty;
        public bool ShouldShowActionBtnThree;
        public bool AutoCloseActionBtnThree = false;
        public Action ActionCallbackThree = null;
        
        //	Close Button
        public bool ShouldShowCloseBtn;
        public Action ActionCallbackClose = null;


        /// <summary>
        /// The default keys apply when a caller never sets a header or message. For example,
        /// Create().AddButton("OK") shows the Generic Error header and message with a single OK
        /// button in slot one.
        /// </summary>
        public static GenericErrorDataVO Create() {
            GenericErrorDataVO vo = new GenericErrorDataVO();
            vo.HeaderKey = "Generic Error";
            vo.MessageKey = "Generic Error Message";

            return vo;
        }



        #region Destroy
        /// <summary>
        /// Clearing the four callbacks removes this object's references to the delegates and
        /// whatever they captured. This happens before the base disposal.
        /// </summary>
        protected override void DisposeSelf() {
            ActionCallbackOne = null;
            ActionCallbackTwo = null;
            ActionCallbackThree = null;
            ActionCallbackClose = null;

            base.DisposeSelf();
        }
        #endregion
    }

    #region Extensions
    public static class GenericErrorDataVOExtensions {
        /// <summary>
        /// With useCopy set, the argument is treated as a locale key and resolved through the
        /// locale manager when the popup is built; otherwise it is stored as given. The same rule
        /// applies to every text setter below.
        /// </summary>
        public static T AddHeader<T>(this T vo, string _header, bool useCopy = false) where T : GenericErrorDataVO{
            if(useCopy){
                vo.HeaderKey = AppContent.Instance.LocaleManager.GetCopy(_header);
            } else {
                vo.HeaderKey = _header;
            }

            return vo;
        }



        /// <summary>
        /// Besides storing the text, this turns ShouldShowSubHeader on. No method in this chain
        /// turns it back off.
        /// </summary>
        public static T AddSubHeader<T>(this T vo, string _subHeader, bool useCopy = false) where T : GenericErrorDataVO {
            vo.ShouldShowSubHeader = true;

            if(useCopy){
                vo.SubHeaderKey = AppContent.Instance.LocaleManager.GetCopy(_subHeader);
            } else {
                vo.SubHeaderKey = _subHeader;
            }

            return vo;
        }




        public static T AddMessage<T>(this T vo, string _message, bool useCopy = false) where T : GenericErrorDataVO {
            if(useCopy){
                vo.MessageKey = AppContent.Instance.LocaleManager.GetCopy(_message);
            } else {
                vo.MessageKey = _message;
            }

            return vo;
        }

        /// <summary>
        /// Turns the close button on. A null callback is accepted and stored as null.
        /// </summary>
        public static T AddCloseButton<T>(this T vo, Action _actionCallback = null) where T : GenericErrorDataVO {
            vo.ShouldShowCloseBtn = true;
            vo.ActionCallbackClose = _actionCallback;

            return vo;
        }

        /// <summary>
        /// Buttons fill slots in call order: the first call takes slot one, the second slot two,
        /// the third slot three, and a fourth throws. A slot counts as taken once its ShouldShow
        /// flag is true, so setting that flag directly on the fields also uses up the slot. For
        /// example, vo.AddButton("Retry", retry).AddButton("Cancel") puts Retry in slot one and
        /// Cancel in slot two with no callback. autoClose defaults to true here, while the
        /// AutoClose fields default to false.
        /// </summary>
        public static T AddButton<T>(this T vo, string _label, Action _actionCallback = null, bool useCopy = false, bool autoClose = true) where T : GenericErrorDataVO {
            if(vo.ShouldShowActionBtnOne == false){
                vo.ShouldShowActionBtnOne = true;
                vo.AutoCloseActionBtnOne = autoClose;

                if(useCopy){
                    vo.ActionKeyOne = AppContent.Instance.LocaleManager.GetCopy(_label);
                } else {
                    vo.ActionKeyOne = _label;
                }

                vo.ActionCallbackOne = _actionCallback;

                return vo;
            }


            if (vo.ShouldShowActionBtnTwo == false) {
                vo.ShouldShowActionBtnTwo = true;
                vo.AutoCloseActionBtnTwo = autoClose;

                if (useCopy) {
                    vo.ActionKeyTwo = AppContent.Instance.LocaleManager.GetCopy(_label);
                } else {
                    vo.ActionKeyTwo = _label;
                }

                vo.ActionCallbackTwo = _actionCallback;

                return vo;
            }


            if (vo.ShouldShowActionBtnThree == false) {
                vo.ShouldShowActionBtnThree = true;
                vo.AutoCloseActionBtnThree = autoClose;

                if (useCopy) {
                    vo.ActionKeyThree = AppContent.Instance.LocaleManager.GetCopy(_label);
                } else {
                    vo.ActionKeyThree = _label;
                }

                vo.ActionCallbackThree = _actionCallback;

                return vo;
            }

            // Reached only when all three ShouldShowActionBtn flags are already true.
            throw new System.Exception("Generic Error cannot contain more than 3 .AddButton()");
        }

    }
    #endregion
}
