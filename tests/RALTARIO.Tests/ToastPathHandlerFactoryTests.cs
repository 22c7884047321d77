/*
 * Checks that the toast handler factory returns a path handler built on its nested centennial
 * provider for the client protocol, and that any other scheme fails with an ArgumentException.
 */
using System;
using Torritix.Asimov.FrameworkCore.RequestHandler;
using Torritix.RALTARIO.Toast;
using Xunit;

namespace Torritix.RALTARIO.Tests
{
    public class ToastPathHandlerFactoryTests
    {
        [Fact]
        public void GivesTheCentennialHandlerForTheClientProtocol()
        {
            IUriPathHandler handler = new ToastPathHandlerFactory().GetUriPathHandler(Constants.Client.ClientProtocol);

            Assert.IsType<UriPathHandler<ToastPathHandlerFactory.RALTARIOCentennialProvider>>(handler);
        }

        [Fact]
        public void RefusesAnotherSchemeByName()
        {
            ArgumentException error = Assert.Throws<ArgumentException>(() => new ToastPathHandlerFactory().GetUriPathHandler("https"));

            // The message must quote the rejected scheme, here 'https', so the failing value can
            // be seen from the exception alone.
            Assert.Contains("'https'", error.Message);
        }
    }
}
