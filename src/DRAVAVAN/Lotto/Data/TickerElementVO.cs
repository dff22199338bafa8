/*
 * Plain holder pairing ticker text with a direction; both are set once by the constructor and
 * nothing is serialized.
 */
namespace DRAVAVAN.Lotto.Data {
	public class TickerElementVO {

		public string Text;
		public TickerDirectionEnum Direction;

		// ============================================================
		public TickerElementVO(string _text, TickerDirectionEnum _direction) {
			Text = _text;
			Direction = _direction;
		}

	}
}
