/*
 * Two AutoMapper profiles with empty bodies, so they configure no mappings.
 */
namespace Core.Helpers.Automapper
{
    public class AutomapperProfileMongo : AutoMapper.Profile { }
    public class AutoMapperProfileEs : AutoMapper.Profile { }
}
