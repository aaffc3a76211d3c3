/*
 * One empty interface, with one empty class that implements it.
 */
namespace Core.Helpers.Locations
{
    public interface ILocationHelper { }
    public class LocationHelper : ILocationHelper { }
}
