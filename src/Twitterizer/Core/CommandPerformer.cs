namespace Twitterizer.Core
{
    internal static class CommandPerformer
    {
        /// <summary>
        /// Performs a command and returns the response
        /// </summary>
        /// <returns>Returns a <see cref="TwitterResponse{T}"/></returns>
        public static TwitterResponse<T> PerformAction<T>(ICommand<T> command)
            where T : ITwitterObject
        {
            command.Init();
            return command.ExecuteCommand();
        }
    }
}
