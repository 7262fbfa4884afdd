/*
 * Wraps a WCF channel in a remoting transparent proxy: each call on the proxy arrives in Invoke as
 * a message, is replayed by reflection on the real channel, and its result or exception goes back
 * as a ReturnMessage. The header settings object is held by reference, so a MessageId changed
 * after construction applies to the next call.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace ValraLor.Infrastructure.Common.Services
{
    /// <summary>
    /// Stands in front of a WCF channel: each call carries the key's message id, and a call that
    /// cannot reach the service fails with FaultException&lt;ServiceConnectionFault&gt;.
    /// </summary>
    internal class ServiceChannelProxy<T> : RealProxy
    {
        private readonly T m_Channel;
        private readonly OperationContextScopeInfo m_Scope;

        public ServiceChannelProxy(T channel, OperationContextScopeInfo scope) : base(typeof(T))
        {
            m_Channel = channel;
            m_Scope = scope;
        }

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            try
            {
                // The scope makes this channel's context current for this one call, so the header
                // added below goes on this request alone.
                using (new OperationContextScope((IContextChannel)m_Channel))
                {
                    if (m_Scope.MessageId != Guid.Empty)
                    {
                        OperationContext.Current.OutgoingMessageHeaders.Add(MessageHeader.CreateHeader(
                            OperationContextScopeInfo.MessageIdHeaderName, OperationContextScopeInfo.MessageIdHeaderNamespace, m_Scope.MessageId));
                    }

                    var returnValue = ((MethodInfo)call.MethodBase).Invoke(m_Channel, call.Args);
                    return new ReturnMessage(returnValue, null, 0, call.LogicalCallContext, call);
                }
            }
            catch (TargetInvocationException e)
            {
                var error = e.InnerException;
                // FaultException derives from CommunicationException and is excluded, so service
                // faults pass through unchanged; EndpointNotFoundException becomes a connection
                // fault, while TimeoutException, not a CommunicationException, passes unchanged.
                if (error is CommunicationException && !(error is FaultException))
                {
                    var fault = new ServiceConnectionFault { IsConnectionError = true, ErrorDetails = error.Message };
                    error = new FaultException<ServiceConnectionFault>(fault, error.Message);
                }
                return new ReturnMessage(error, call);
            }
        }
    }
}
