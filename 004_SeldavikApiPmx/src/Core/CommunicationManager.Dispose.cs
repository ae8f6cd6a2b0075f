#region

using System;

#endregion

namespace Seldavik.Api.Pmx.Core
{
    partial class CommunicationManager : IDisposable
    {
    } //  CommunicationManager
} // namespace Seldavik.Api.Pmx.Core
