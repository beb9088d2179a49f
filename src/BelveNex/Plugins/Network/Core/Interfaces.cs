/*
 * Declares three operation contracts, each taking a construct object as input: a public
 * network-connection contract that also receives a runtime context, and internal contracts for DDE
 * messaging and drive mapping, whose methods return int.
 */
using BelveNex.Core;
using BelveNex.Plugins.Network.Constructs;

namespace BelveNex.Plugins.Network.Core
{
    public interface IConnNetwork
    {
        void Connect(ConNetConstruct args, IRuntimeContext context);
        void Disconnect(ConNetConstruct args, IRuntimeContext context);
        void GetEntryList(ConNetConstruct args);
    }

    internal interface IDDE
    {
        void Execute(DDEConstruct DDEstruct);
        void Poke(DDEConstruct DDEstruct);
        void Request(DDEConstruct DDEstruct);
    }

    internal interface IMapDrive
    {
        int Connect(MapDriveConstruct structure);
        int Disconnect(MapDriveConstruct structure);
    }
}
