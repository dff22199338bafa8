/*
 * Carries a theme instance and a paging flag for a collections prompt.
 */
using Altetia.Data;

namespace DRAVAVAN.Lotto.Data {
    public class CollectionsPromptDataVO : KAbstractDataVO {
        public bool ShouldAllowPaging;
        public ThemeInstanceVO ThemeInstance ;
    }
}
