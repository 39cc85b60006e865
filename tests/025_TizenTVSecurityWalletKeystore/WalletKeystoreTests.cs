/*
 * Tests the wallet keystore wrapper through native context handles. Each test creates a context,
 * uses it, and destroys it in finally. A restored mnemonic phrase reads back with its length, and
 * a failed read gives an empty phrase, size 0, and a nonzero code. Construction is expected to
 * fail when the grant list excludes the keystore privilege.
 */
using System;
using System.Reflection;
using Tizen.TV.Security.WalletKeystore;
using Xunit;

namespace Tests.P025
{
    [Collection("Cynara grants")]
    public class WalletKeystoreTests
    {
        [Fact]
        public void MnemonicPhraseRestoredIntoAContextIsReadBack()
        {
            var keystore = new WalletKeystore();
            IntPtr context = keystore.InitKeystoreCtx(0);
            try
            {
                const string phrase = "legal winner thank year wave sausage worth useful legal winner thank yellow";
                // The phrase length is passed as the size, and 0 means success.
                Assert.Equal(0, keystore.RestoreKeystoreMnemonic(context, phrase, phrase.Length));

                Assert.Equal(0, keystore.GetMnemonicPhrase(context, out string mnemonic, out int size));
                Assert.Equal(phrase, mnemonic);
                // The reported size equals the character count of the restored phrase.
                Assert.Equal(phrase.Length, size);
            }
            finally
            {
                // Destroying in finally releases the native context even when an assertion fails.
                keystore.DestroyKeystoreCtx(context);
            }
        }

        [Fact]
        public void CreationRefusesWithoutTheKeystorePrivilege()
        {
            // The type is resolved before the grant list is changed.
            Type type = FreshLoad.Part("Tizen.TV.Security.WalletKeystore").GetType("Tizen.TV.Security.WalletKeystore.WalletKeystore", true);
            // The grant list set here excludes the keystore privilege, so the constructor's check
            // fails.
            FreshLoad.setenv("CYNARA_GRANTS", "*,-http://developer.quavilor.com/privilege/keystore", 1);
            try
            {
                // Activator.CreateInstance wraps a constructor's exception in
                // TargetInvocationException, so the real refusal is the inner exception.
                var e = Assert.Throws<TargetInvocationException>(() => Activator.CreateInstance(type));
                Assert.IsType<MethodAccessException>(e.InnerException);
            }
            finally
            {
                FreshLoad.unsetenv("CYNARA_GRANTS");
            }
        }

        [Fact]
        public void FailedPhraseReadGivesAnEmptyPhraseAndTheCode()
        {
            var keystore = new WalletKeystore();
            IntPtr context = keystore.InitKeystoreCtx(1);
            try
            {
                // A nonzero code still sets the out parameters, to an empty string and 0 rather
                // than null.
                Assert.NotEqual(0, keystore.GetMnemonicPhrase(context, out string mnemonic, out int size));
                Assert.Equal("", mnemonic);
                Assert.Equal(0, size);
            }
            finally
            {
                keystore.DestroyKeystoreCtx(context);
            }
        }
    }
}
