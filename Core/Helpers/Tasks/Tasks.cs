namespace Core.Helpers.Tasks
{
    public interface ITasksHelper { }
    public class TasksHelper : ITasksHelper { }
    public interface INoteTaskHelper { }
    public class NoteTaskHelper : INoteTaskHelper { }
    public interface IFormatNoteTask { }
    public class FormatNoteTask : IFormatNoteTask { }
}
