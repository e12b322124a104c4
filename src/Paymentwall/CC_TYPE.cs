/*
 * Lists card brands; Invalid comes first, so it is the default value.
 */
namespace Paymentwall
{
	public enum CC_TYPE
	{
		Invalid,
		Visa,
		MasterCard,
		Discover,
		Amex
	}
}
