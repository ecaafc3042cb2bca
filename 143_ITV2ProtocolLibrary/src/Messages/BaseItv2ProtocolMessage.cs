/*
 * Provides the shared send path for protocol messages. PrepareData resets three flags and lets the
 * subclass fill Command and CommandData, which may also change those flags. It then updates the
 * context through ContextHelper, clears the sequence counters when the subclass asked for an open
 * session, and hands everything to MessageHelper.CreateMessageData. Any exception is logged and
 * turns into a null result. Subclasses that decode replies override ParseData; the default throws
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ITV2ProtocolLibrary.Exceptions;
using ProtocolInterface;

namespace ITV2ProtocolLibrary.Messages
{
    public abstract class BaseItv2ProtocolMessage : IProtocolMessage
    {
        public virtual byte[] PrepareData(ref object context)
        {
            try
            {
                // These defaults are set before FillCommandAndCommandData so a subclass can
                // override them, as the event reporting response does with IsAppSequence.
                IsAppSequence = true;
                IsAppSequenceIncrement = true;
                IsOpenSession = false;
                FillCommandAndCommandData();

                // Taken before SetContext, so the counter resets and the key derivation below act
                // on the object that was passed in.
                var layerContext = context as Itv2ProtocolLayerContext;

                //For incrementing the Sequence Header
                context = ContextHelper.SetContext(context, false);
                if (layerContext != null && IsOpenSession)
                {
                    layerContext.HostSequenceNumber = 0;
                    layerContext.RemoteSequenceNumber = 0;
                    layerContext.AppSequenceNumber = 0;
                }

                // Matched by type name, so only a class named exactly RequestAccessMessage, in any
                // namespace, is built unencrypted.
                bool IsUnEncypted = GetType().Name == "RequestAccessMessage" ? true : false;
                var data = MessageHelper.CreateMessageData(Command, CommandData, IsAppSequence, IsAppSequenceIncrement,
                                                           context as Itv2ProtocolLayerContext, IsUnEncypted);

				//For 223 Pro need to fetch the key from request,for further decription
				if (layerContext != null && layerContext.EncyrptionType == (int)EncryptionType.Type2 && GetType().Name == "RequestAccessMessage")
                {
                    if (CommandData != null)
                    {
                        // CommandData holds a length byte and then the identifier. The 16 bytes
                        // after the length byte, encrypted with LocalInitEncryptionKey, become the
                        // Type2 key. A shorter payload skips this step.
                        if (CommandData.Length >= 17)
                        {
                            var requestKeyArray = new byte[16];
                            Array.Copy(CommandData, 1, requestKeyArray, 0, 16);
                            var keydata = EncryptionUtil.Encrypt(requestKeyArray, layerContext.LocalInitEncryptionKey);
                            layerContext.Type2EncryptionKey = EncryptionUtil.GetRijndaelKey(keydata);
                        }
                    }
                }
                
                LogHelper.PrintPrepareValue(GetType().Name, data);

                return data;
            }
            catch (Exception ex)
            {
                // Also catches exceptions thrown by a subclass's FillCommandAndCommandData, such
                // as those for a missing parameter.
                LogHelper.WriteTraceLogOnPrepareFailed(GetType().Name, ex);
                return null;
            }
        }

        //Support for sending Configuration
        protected virtual void FillCommandAndCommandData()
        {
            throw new NotSupportedException();
        }

        protected virtual void FillCommandAndCommandData(ref object context)
        {
            throw new NotSupportedException();
        }


        public virtual byte[] PrepareData(object parameter, ref object context)
        {
            throw new NotSupportedException();
        }

        public virtual Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            throw new NotSupportedException();
        }

        public virtual bool IsAckNeeded
        {
            get { return true; }
        }

        public virtual object Parameter
        {
            get;
            set;
        }

        public virtual int TimeOut
        {
            get { return 1000; }
        }

        public virtual int RetryCount
        {
            get { return 1; }
        }
        protected byte[] Command { get; set; }
        protected byte[] CommandData { get; set; }
        protected bool IsAppSequence { get; set; }
        protected bool IsAppSequenceIncrement { get; set; }
        protected bool IsOpenSession { get; set; }
    }
}
