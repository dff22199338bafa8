/*
 * Describes one token particle effect to launch: its effect type, parent transform, duration and
 * an optional tinted flipped image. Callers start from Create and chain the extension methods.
 * Each method sets fields on the same instance and returns it, so later calls overwrite earlier
 * ones. For example, AddTokenShower(a).AddTokenExplosion() ends with type Explosion and a null
 * Parent, since the omitted parent argument replaces the earlier one.
 */
using System;
using UnityEngine;
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
    public class ParticleLauncherDataVO : KAbstractDataVO {
        public enum TokenEffectType {
            BottomFountain,
            BottomDoubleFountain,
            Shower,
            Explosion,

            /// <summary>
            /// COUNT is a sentinel equal to the number of real effects and serves as the exclusive
            /// upper bound for the random choice. New effects must be added above it to be
            /// included.
            /// </summary>
            COUNT
        }
        public Transform Parent;
        public float Duration;
        public bool HasFlippedImage;
        public Color FlippedImageColor;

        public TokenEffectType TokenType;

        public static ParticleLauncherDataVO Create() {
            ParticleLauncherDataVO vo = new ParticleLauncherDataVO();

            return vo;
        }


        #region Destroy
        protected override void DisposeSelf() {
            

            base.DisposeSelf();
        }
        #endregion
    }

    #region Extensions
    public static class ParticleLauncherDataVOExtensions {
        /// <summary>
        /// Omitting tintColor stores default(Color), which has all four channels at zero.
        /// </summary>
        public static T AddFlippedImage<T>(this T vo, Color tintColor = default(Color)) where T : ParticleLauncherDataVO{
            vo.HasFlippedImage = true;
            vo.FlippedImageColor = tintColor;

            return vo;
        }

        public static T AddDuration<T>(this T vo, float duration) where T : ParticleLauncherDataVO {
            vo.Duration = duration;

            return vo;
        }

        public static T AddRandomTokenEffect<T>(this T vo, Transform parent = null) where T : ParticleLauncherDataVO {
            vo.Parent = parent;

            // Unity's integer Random.Range excludes its maximum, so with COUNT at 4 the result is
            // 0 to 3 and never COUNT itself. Each of the four real effects is equally likely.
            int type = UnityEngine.Random.Range(0, (int)ParticleLauncherDataVO.TokenEffectType.COUNT);

            vo.TokenType = (ParticleLauncherDataVO.TokenEffectType)type;


            return vo;
        }

        public static T AddTokenBottomFountain<T>(this T vo, Transform parent = null) where T : ParticleLauncherDataVO {
            vo.Parent = parent;

            vo.TokenType = ParticleLauncherDataVO.TokenEffectType.BottomFountain;

            return vo;
        }

        public static T AddTokenBottomDoubleFountain<T>(this T vo, Transform parent = null) where T : ParticleLauncherDataVO {
            vo.Parent = parent;

            vo.TokenType = ParticleLauncherDataVO.TokenEffectType.BottomDoubleFountain;

            return vo;
        }

        

        public static T AddTokenExplosion<T>(this T vo, Transform parent = null) where T : ParticleLauncherDataVO {
            vo.Parent = parent;

            vo.TokenType = ParticleLauncherDataVO.TokenEffectType.Explosion;

            return vo;
        }

        public static T AddTokenShower<T>(this T vo, Transform parent = null) where T : ParticleLauncherDataVO {
            vo.Parent = parent;

            vo.TokenType = ParticleLauncherDataVO.TokenEffectType.Shower;

            return vo;
        }

        

    }
    #endregion
}
