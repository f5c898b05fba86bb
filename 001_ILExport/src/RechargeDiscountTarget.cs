/*
 * Activity target with no members beyond ActivityTarget's own.
 */
using Core;

public class RechargeDiscountTarget : ActivityTarget
{
}
