/*
 * A vehicle component that adds nothing to GenericControllable.
 */
namespace ZENVOVIK
{
	public class GenericVehicle : GenericControllable
	{
	}
}
