/*
 * Describes a project that reports errors, keeps notes, and saves either in place, optionally
 * through a user interaction, or under a new file name.
 */
namespace BRASATEC.Desktop.Application.Abstractions
{
    public interface IProject : ISupportErrorQueries
    {
        string UILocation { get; set; }

        string GetProjectFileName();

        string GetProjectPath();

        string GetNotes();

        bool SetNotes(string strNotes);

        bool? Save(IUserInteraction request = null);

        bool SaveAs(string strNewProjectFile);
    }

}
