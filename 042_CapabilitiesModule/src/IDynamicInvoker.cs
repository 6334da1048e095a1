/// <summary>
/// Calls something on a target with an argument array and returns the result as an object.
/// </summary>
internal interface IDynamicInvoker
{
	object Invoke(object target, object[] arguments);
}
