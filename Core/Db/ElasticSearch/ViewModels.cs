/*
 * Empty classes; EsUpdateHelper maps the item, case and person ones to indexes.
 */
namespace Core.Db.ElasticSearch
{
    public class ItemViewModelES { }
    public class CaseViewModelES { }
    public class PersonViewModelES { }
    public class NoteViewModelES { }
}
