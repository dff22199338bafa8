/*
 * Holds three show flags for a great-job popup, all false after Create. The extension methods
 * switch single flags on and return the same instance for chaining. For example,
 * GreatJobDataVO.Create().Show2X().ShowTokens() leaves only ShouldShowVIP false. No method turns a
 * flag back off.
 */
using UnityEngine;
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
    public class GreatJobDataVO : KAbstractDataVO {
        public bool ShouldShow2X;
        public bool ShouldShowVIP;
        public bool ShouldShowTokens;



        public static GreatJobDataVO Create() {
            GreatJobDataVO vo = new GreatJobDataVO();
           

            return vo;
        }

        
        #region Destroy
        protected override void DisposeSelf() {
            

            base.DisposeSelf();
        }
        #endregion
    }

    #region Extensions
    public static class GreatJobDataVOExtensions {
        public static T Show2X<T>(this T vo) where T : GreatJobDataVO {
            vo.ShouldShow2X = true;

            return vo;
        }

        public static T ShowVIP<T>(this T vo) where T : GreatJobDataVO {
            vo.ShouldShowVIP = true;

            return vo;
        }

        public static T ShowTokens<T>(this T vo) where T : GreatJobDataVO {
            vo.ShouldShowTokens = true;

            return vo;
        }
    }
    #endregion
}
