/*
 * Extends the common Adapter entity with a settable, assembly-internal router identifier string.
 */
using System;  

using Seldavik.Api.Common.Entities;
 
namespace Seldavik.Api.GenericStreaming
{
    internal class GenericStreamingAdapter : Adapter
    {
        internal String RouterUUID { get; set; }
    }
}
