namespace DiverOffice.BL
{
    /// <summary>
    /// The log-in sent to the Diver-HUB service (as JSON).
    /// </summary>
    public class Credentials<TUsername, TPassword>
    {
        public Credentials(TUsername username, TPassword password)
        {
            Username = username;
            Password = password;
        }

        public TUsername Username { get; set; }
        public TPassword Password { get; set; }
    }

    /// <summary>
    /// The log-in and the project whose data is asked from the Diver-HUB service (as JSON).
    /// </summary>
    public class ProjectDataRequest<TUsername, TPassword, TProjectId> : Credentials<TUsername, TPassword>
    {
        public ProjectDataRequest(TUsername username, TPassword password, TProjectId projectId) : base(username, password)
        {
            ProjectId = projectId;
        }

        public TProjectId ProjectId { get; set; }
    }
}
