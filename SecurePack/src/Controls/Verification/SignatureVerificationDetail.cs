/*
 * Shows verification results as a tree that is rebuilt each time _VerificationData is set. Each
 * verification becomes a root node, dark green when its result is Ok and dark red otherwise. The
 * root holds the result message, the verified creation time, the detached flag and one node per
 * signer certificate validation. Each certificate node nests its issuer's validation recursively,
 * so a whole chain is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SecurePackLibrary.Verification;

namespace SecurePack.Controls.Verification
{
    /// <summary>
    /// Detail ověření vybraných podpisů a časových razítek: výsledek, čas vzniku a ověření
    /// certifikátů podepisujícího.
    /// </summary>
    public class SignatureVerificationDetail : UserControl
    {
        private TreeView treeView1;

        public SignatureVerificationDetail()
        {
            this.treeView1 = new TreeView { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, ShowRootLines = true };
            this.Controls.Add(this.treeView1);
            this.BackColor = Color.White;
            this.Name = "SignatureVerificationDetail";
            this.Size = new Size(587, 226);
        }

        /// <summary>
        /// Zobrazená ověření; null detail vyprázdní.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<GeneralVerification> _VerificationData
        {
            set
            {
                // BeginUpdate and EndUpdate stop repainting during the rebuild. Clearing first
                // means each assignment replaces the tree rather than adding to it, and null or an
                // empty list leaves the tree empty.
                treeView1.BeginUpdate();
                treeView1.Nodes.Clear();
                if (value != null)
                {
                    foreach (GeneralVerification verification in value)
                        treeView1.Nodes.Add(CreateNode(verification));
                    // Runs after every node exists, so all levels, including certificate chains,
                    // open expanded.
                    treeView1.ExpandAll();
                }
                treeView1.EndUpdate();
            }
        }

        private static TreeNode CreateNode(GeneralVerification verification)
        {
            // This type check selects both the label prefix and the source of certificate
            // validations below.
            bool isTimestamp = verification is TmsVerification;
            var node = new TreeNode((isTimestamp ? "Časové razítko: " : "Podpis: ") + verification.FileName);
            // Any result other than Ok turns the whole root node red.
            node.ForeColor = verification.VerificationResult == GeneralVerification.VerificationResultEnum.Ok ? Color.DarkGreen : Color.DarkRed;
            node.Nodes.Add("Výsledek ověření: " + verification.VerificationResultMsg);
            node.Nodes.Add("Ověřený čas vzniku: " + verification.VerifiedCreationLocalTime);
            node.Nodes.Add("Oddělený podpis: " + (verification.Detached ? "ano" : "ne"));

            var certs = new List<CertValidation>();
            // A timestamp contributes only its single SignerCertValidation, if present. A
            // signature contributes all of its SigningCertValidations, and each one starts its own
            // chain at depth 0.
            if (isTimestamp)
            {
                if (((TmsVerification)verification).SignerCertValidation != null)
                    certs.Add(((TmsVerification)verification).SignerCertValidation);
            }
            else if (verification.SigningCertValidations != null)
            {
                certs.AddRange(verification.SigningCertValidations);
            }

            foreach (CertValidation validation in certs)
                node.Nodes.Add(CreateCertNode(validation, 0));
            return node;
        }

        private static TreeNode CreateCertNode(CertValidation validation, int depth)
        {
            // Without a certificate object the thumbprint is shown instead of the subject's common
            // name.
            string subject = validation.Cert != null ? validation.Cert.SubjectName.CommonName : validation.CertThumbprint;
            var node = new TreeNode("Certifikát: " + subject);
            node.Nodes.Add("Výsledek: " + validation.CertResultMsg);
            node.Nodes.Add("Důvěryhodný: " + (validation.IsTrusted ? "ano" : "ne")
                           + ", kvalifikovaný: " + (validation.IsQualified ? "ano" : "ne")
                           + ", časově platný: " + (validation.IsTimeValid ? "ano" : "ne"));
            if (validation.Cert != null)
                node.Nodes.Add("Platnost: " + validation.Cert.ValidFrom + " - " + validation.Cert.ValidTo);
            // CRLinfo is nullable and read through Value. "ano" (revoked) is shown when
            // isNotRevoked is false.
            if (validation.CRLinfo != null)
                node.Nodes.Add("Zneplatněný (CRL " + validation.CRLinfo.Value.CRLUniformResourceIdentifier + "): "
                               + (validation.CRLinfo.Value.isNotRevoked ? "ne" : "ano"));
            // Řetězec certifikátů až ke kořenové autoritě.
            if (validation.IssuerCertValidation != null && validation.IssuerCertValidation != validation && depth < 10)
                node.Nodes.Add(CreateCertNode(validation.IssuerCertValidation, depth + 1));
            // The recursion above stops at a validation that is its own issuer, or once depth
            // reaches 10. A longer loop therefore yields at most 11 nested certificate nodes,
            // depths 0 to 10.
            return node;
        }
    }
}
