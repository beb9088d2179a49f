using BelveNex.Plugins.Network.Constructs;
using AR = BelveNex.Resources.Plugins;

namespace BelveNex.Plugins.Network.Core
{
    /// <summary>
    ///     Represents an instance of a DDE client.
    /// </summary>
    /// <remarks>
    ///     This plugin utilizes the NDde library.
    /// </remarks>
    public class DDEClient : IDDE
    {
        /// <summary>
        ///     This method allows you to execute a command on on the 
        ///     DDE server.
        /// </summary>
        /// <param name="args">
        ///     A reference to a DDEConstruct that contains all of the 
        ///     DDE construct information.
        /// </param>
        public void Execute(DDEConstruct args)
        {
            using (var dde = connect(args))
            {
                // IsConnected is checked again after connect so that a conversation that did not come
                // up reports an error specific to the operation.
                if(dde.IsConnected)
                    dde.Execute(args.Command, args.Timeout);
                else
                    throw new ActivityException(DDEErrors.ExecuteCommand, AR.Network.R.ErrorExecuteCommand);
            }
        }
        
        /// <summary>
        ///      This method allows you to poke data to the application,
        ///      topic, item specified in the DDEConstruct
        /// </summary>
        /// <param name="args">
        ///     A reference to a DDEConstruct that contains all of the
        ///     DDE construct information.
        /// </param>
        public void Poke(DDEConstruct args)
        {
            using (var dde = connect(args))
            {
                if (dde.IsConnected)
                    dde.Poke(args.Item, args.Data, args.Timeout);
                else
                    throw new ActivityException(DDEErrors.PokeData, AR.Network.R.ErrorPokeData);
            }
        }
        
        /// <summary>
        ///      This method allows you to request data from the application,
        ///      topic, item specified in the DDEConstruct
        /// </summary>
        /// <param name="args">
        ///     A reference to a DDEConstruct that contains all of the
        ///     DDE construct information.
        /// </param>
        public void Request(DDEConstruct args)
        {
            using (var dde = connect(args))
            {
                // The reply is stored in args.Result, so the caller reads the requested data back from
                // the construct that was passed in.
                if (dde.IsConnected)
                    args.Result = dde.Request(args.Item, args.Timeout);
                else
                    throw new ActivityException(DDEErrors.RequestData, AR.Network.R.ErrorRequestData);
            }
        }

        /// <summary>
        /// Every call opens a new conversation and does not keep it, so each Execute, Poke or
        /// Request connects again from the start and disposes the client when it is done.
        /// </summary>
        private NDde.Client.DdeClient connect(DDEConstruct args)
        {
            var dde = new NDde.Client.DdeClient(args.Application, args.Topic);

            if (dde == null)
                throw new ActivityException(DDEErrors.DDENotSupported, AR.Network.R.ErrorDDENotSupported);

            // Any failure from Connect is turned into a single "cannot connect" activity error,
            // and the original exception is not passed on.
            try
            {
                dde.Connect();
            }
            catch
            {
                throw new ActivityException(DDEErrors.CanNotConnectApp, AR.Network.R.ErrorCanNotConnectApp); 
            }

            return dde;
        }
    }
}
