/*
 * Holds the fields of an outgoing email message and maps each field to a string key in a stored
 * parameter set. Load reads every key, fills defaults for the mailer name, importance and
 * sensitivity, and infers whether the body comes from a file. Save always writes the two addresses
 * and the flags. It writes optional text only when set and clears keys whose values equal their
 * defaults, so the stored set keeps only what differs. RFrom and RTo are the checked reads for the
 * two required addresses.
 */
using System;

using BelveNex.Utilities.UI;
using BelveNex.Plugins.Amazon.Actions;

namespace BelveNex.Plugins.Amazon.Binders.SES
{
    public class SendEmailBinder : SessionBinder
    {
        /// <summary>
        /// These key names are used in the stored parameter set. Load and Save both refer to these
        /// constants, so renaming one changes the stored format.
        /// </summary>
        public const string PFrom = "FROM";
        public const string PTo = "TO";
        public const string PSubject = "SUBJECT";
        public const string PBody = "BODY";
        public const string PBodyFile = "BODYFILE";
        public const string PCc = "CC";
        public const string PBcc = "BCC";
        public const string PReplyTo = "REPLYTO";
        public const string PXMailer = "XMAILER";
        public const string PIsBodyHtml = "HTML";
        public const string PAttachments = "ATTACH";
        public const string PImportance = "IMPORTANCE";
        public const string PSensitivity = "SENSITIVITY";
        public const string PIsReadReceiptRequested = "READRECEIPT";

                public const string PCustomHeaders = "CUSTOMHEADERS";
        public const string PResultVariable = "RESULTVARIABLE";

        /// <summary>
        /// Mailer name used when none is stored. Save clears the key when XMailer matches this
        /// value, and Load puts the value back.
        /// </summary>
        public const string Default_XMailer = "BelveNex";

        private string _From;
        public string From
        {
            get { return this._From; }
            set
            {
                this._From = value;
                RaisePropertyChanged("From");
            }
        }

        private string _To;
        public string To
        {
            get { return this._To; }
            set
            {
                this._To = value;
                RaisePropertyChanged("To");
            }
        }

        private string _Subject;
        public string Subject
        {
            get { return this._Subject; }
            set
            {
                this._Subject = value;
                RaisePropertyChanged("Subject");
            }
        }

        private string _Body;
        public string Body
        {
            get { return this._Body; }
            set
            {
                this._Body = value;
                RaisePropertyChanged("Body");
            }
        }

        private string _BodyFile;
        public string BodyFile
        {
            get { return this._BodyFile; }
            set
            {
                this._BodyFile = value;
                RaisePropertyChanged("BodyFile");
            }
        }

        private bool _IsBodyHtml;
        public bool IsBodyHtml
        {
            get { return this._IsBodyHtml; }
            set
            {
                this._IsBodyHtml = value;
                RaisePropertyChanged("IsBodyHtml");
            }
        }

        /// <summary>
        /// Chooses between Body and BodyFile at save time. The flag is not stored itself; Load
        /// derives it from the body file value.
        /// </summary>
        private bool _IsBodyFile;
        public bool IsBodyFile
        {
            get { return this._IsBodyFile; }
            set
            {
                this._IsBodyFile = value;
                RaisePropertyChanged("IsBodyFile");
            }
        }

        private string _Cc;
        public string Cc
        {
            get { return this._Cc; }
            set
            {
                this._Cc = value;
                RaisePropertyChanged("Cc");
            }
        }

        private string _Bcc;
        public string Bcc
        {
            get { return this._Bcc; }
            set
            {
                this._Bcc = value;
                RaisePropertyChanged("Bcc");
            }
        }

        private string _ReplyTo;
        public string ReplyTo
        {
            get { return this._ReplyTo; }
            set
            {
                this._ReplyTo = value;
                RaisePropertyChanged("ReplyTo");
            }
        }

        /// <summary>
        /// Importance and Sensitivity default to Normal on Load, and Save clears their keys when
        /// they are Normal. Normal therefore round-trips as an absent key.
        /// </summary>
        private Importance _Importance;
        public Importance Importance
        {
            get { return this._Importance; }
            set
            {
                this._Importance = value;
                RaisePropertyChanged("Importance");
            }
        }

        private Sensitivity _Sensitivity;
        public Sensitivity Sensitivity
        {
            get { return this._Sensitivity; }
            set
            {
                this._Sensitivity = value;
                RaisePropertyChanged("Sensitivity");
            }
        }

        private string _CustomHeaders;
        public string CustomHeaders
        {
            get { return this._CustomHeaders; }
            set
            {
                this._CustomHeaders = value;
                RaisePropertyChanged("CustomHeaders");
            }
        }

        private string _Attachments;
        public string Attachments
        {
            get { return this._Attachments; }
            set
            {
                this._Attachments = value;
                RaisePropertyChanged("Attachments");
            }
        }

        private string _ResultVariable;
public string ResultVariable
        {
            get { return this._ResultVariable; }
            set
            {
                this._ResultVariable = value;
                RaisePropertyChanged("ResultVariable");
            }
        }

        private bool _IsReadReceiptRequested;
        public bool IsReadReceiptRequested
        {
            get { return this._IsReadReceiptRequested; }
            set
            {
                this._IsReadReceiptRequested = value;
                RaisePropertyChanged("IsReadReceiptRequested");
            }
        }

        private string _XMailer;
        public string XMailer
        {
            get { return this._XMailer; }
            set
            {
                this._XMailer = value;
                RaisePropertyChanged("XMailer");
            }
        }

        public string RFrom
        {
            get
            {
                // Returns From, or throws MissingRequiredParameterException naming FROM when the
                // value is null, empty or whitespace. RTo applies the same rule to To.
                if (string.IsNullOrWhiteSpace(this.From)) throw new MissingRequiredParameterException(SendEmailBinder.PFrom);
                return this.From;
            }
        }

        public string RTo
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.To)) throw new MissingRequiredParameterException(SendEmailBinder.PTo);
                return this.To;
            }
        }

        public override void Load(Aml.Engine.AmlParam p, Aml.Engine.CAL.IContext context)
        {
            base.Load(p, context);

            this.From = p.GetString(SendEmailBinder.PFrom);
            this.To = p.GetString(SendEmailBinder.PTo);
            this.Subject = p.GetString(SendEmailBinder.PSubject);
            // Body and BodyFile are both read, whichever mode was saved, so the unused one can
            // still hold a value.
            this.Body = p.GetString(SendEmailBinder.PBody);
            this.BodyFile = p.GetString(SendEmailBinder.PBodyFile);
            // The body source is inferred from whether a body file is stored.
            this.IsBodyFile = !string.IsNullOrEmpty(this.BodyFile);
            // Save always writes the HTML and read-receipt flags, so they are read here without a
            // presence check.
            this.IsBodyHtml = p.GetBoolean(SendEmailBinder.PIsBodyHtml);
            this.Cc = p.GetString(SendEmailBinder.PCc);
            this.Bcc = p.GetString(SendEmailBinder.PBcc);
            this.ReplyTo = p.GetString(SendEmailBinder.PReplyTo);
            // An absent key yields Default_XMailer, so a cleared key and the default name load the
            // same.
            this.XMailer = p.GetString(SendEmailBinder.PXMailer, SendEmailBinder.Default_XMailer);
            this.Attachments = p.GetString(SendEmailBinder.PAttachments);
            // Absent importance and sensitivity keys load as Normal.
            this.Importance = p.GetEnum<Importance>(SendEmailBinder.PImportance, Importance.Normal);
            this.Sensitivity = p.GetEnum<Sensitivity>(SendEmailBinder.PSensitivity, Sensitivity.Normal);
            this.IsReadReceiptRequested = p.GetBoolean(SendEmailBinder.PIsReadReceiptRequested);
            this.CustomHeaders = p.GetString(SendEmailBinder.PCustomHeaders);
            this.ResultVariable = p.GetString(SendEmailBinder.PResultVariable);

        }

        public override void Save(Aml.Engine.AmlParam p, Aml.Engine.CAL.IContext context)
        {
            base.Save(p, context);

            p.Set(SendEmailBinder.PFrom, this.From);
            p.Set(SendEmailBinder.PTo, this.To);
            // Optional text values are not written when empty.
            p.Set(SendEmailBinder.PSubject, this.Subject, false);
            // File mode writes only BODYFILE. Text mode writes BODY and clears BODYFILE, and the
            // cleared key is what makes the next Load set IsBodyFile to false. For example, a
            // BodyFile of "mail.html" with IsBodyFile false saves the Body text and drops the file
            // name.
            if (this.IsBodyFile)
            {
                p.Set(SendEmailBinder.PBodyFile, this.BodyFile);
            }
            else
            {
                p.Set(SendEmailBinder.PBody, this.Body);
                p.Set(SendEmailBinder.PBodyFile, null);
            }
            p.Set(SendEmailBinder.PIsBodyHtml, this.IsBodyHtml);
            p.Set(SendEmailBinder.PCc, this.Cc, false);
            p.Set(SendEmailBinder.PBcc, this.Bcc, false);
            p.Set(SendEmailBinder.PReplyTo, this.ReplyTo, false);
            // The comparison ignores case, so "belvenex" is also treated as the default and not
            // saved.
            if (!string.IsNullOrEmpty(this.XMailer) && !this.XMailer.Equals(SendEmailBinder.Default_XMailer, StringComparison.InvariantCultureIgnoreCase))
            {
                p.Set(SendEmailBinder.PXMailer, this.XMailer);
            }
            else
            {
                // An empty XMailer also clears the key, so the next Load restores Default_XMailer
                // rather than an empty value.
                p.Set(SendEmailBinder.PXMailer, null);
            }

            p.Set(SendEmailBinder.PAttachments, this.Attachments, false);

            // Any importance or sensitivity other than Normal is stored. Normal clears its key and
            // comes back from the Load default.
            if (this.Importance != Importance.Normal) p.Set(SendEmailBinder.PImportance, this.Importance); else p.Set(SendEmailBinder.PImportance, null);
            if (this.Sensitivity != Sensitivity.Normal) p.Set(SendEmailBinder.PSensitivity, this.Sensitivity); else p.Set(SendEmailBinder.PSensitivity, null);
            // Written even when false, so the unconditional read in Load sees the stored value.
            p.Set(SendEmailBinder.PIsReadReceiptRequested, this.IsReadReceiptRequested);

            p.Set(SendEmailBinder.PCustomHeaders, this.CustomHeaders, false);
            // ResultVariable is optional here, and this class has no checked getter for it.
            p.Set(SendEmailBinder.PResultVariable, this.ResultVariable, false);
        }
    }
}
