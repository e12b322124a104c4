/*
 * Names the two API modes: test and live.
 */
namespace Paymentwall
{
	public enum API_MODE{
		TEST,
		LIVE
	}
}
