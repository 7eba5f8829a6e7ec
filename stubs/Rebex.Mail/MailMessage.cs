// Replacement for Rebex.Mail (the paid mail library): the message SESClient builds, written out
// with MimeKit.
using System.Collections.Generic;
using System.IO;
using MimeKit;
using Rebex.Mime.Headers;

namespace Rebex.Mail
{
    /// <summary>Values follow the plugin's Importance: Low -1, Normal 0, High 1.</summary>
    public enum MailPriority
    {
        Low = -1,
        Normal = 0,
        High = 1
    }

    public class Attachment
    {
        public Attachment(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }
    }

    public class MailMessage
    {
        public MailMessage()
        {
            Attachments = new List<Attachment>();
            Headers = new HeaderList();
        }

        public MailAddressCollection From { get; set; }
        public MailAddressCollection To { get; set; }
        public MailAddressCollection CC { get; set; }
        public MailAddressCollection Bcc { get; set; }
        public MailAddressCollection ReplyTo { get; set; }
        public string Subject { get; set; }
        public string BodyText { get; set; }
        public string BodyHtml { get; set; }
        public List<Attachment> Attachments { get; private set; }
        public HeaderList Headers { get; private set; }
        public MailPriority Priority { get; set; }

        /// <summary>Writes the whole message (MIME, lines ending in CRLF) to the stream.</summary>
        public void Save(Stream output)
        {
            MimeMessage message = new MimeMessage();
            Copy(From, message.From);
            Copy(To, message.To);
            Copy(CC, message.Cc);
            Copy(Bcc, message.Bcc);
            Copy(ReplyTo, message.ReplyTo);
            message.Subject = Subject ?? string.Empty;
            if (Priority != MailPriority.Normal)
            {
                message.Importance = Priority == MailPriority.High ? MessageImportance.High : MessageImportance.Low;
                message.XPriority = Priority == MailPriority.High ? XMessagePriority.High : XMessagePriority.Low;
            }
            foreach (Header header in Headers)
                message.Headers.Add(header);

            BodyBuilder body = new BodyBuilder { TextBody = BodyText, HtmlBody = BodyHtml };
            foreach (Attachment attachment in Attachments)
                body.Attachments.Add(attachment.FileName);
            message.Body = body.ToMessageBody();
            FormatOptions format = FormatOptions.Default.Clone();
            format.NewLineFormat = NewLineFormat.Dos;
            message.WriteTo(format, output);
        }

        private static void Copy(MailAddressCollection from, InternetAddressList to)
        {
            if (from != null) to.AddRange(from.Addresses);
        }
    }
}

namespace Rebex.Mime.Headers
{
    public class MailAddress
    {
        public MailAddress(string address, string displayName)
        {
            Address = address;
            DisplayName = displayName;
        }

        public string Address { get; private set; }
        public string DisplayName { get; private set; }
    }

    /// <summary>The addresses of one header, given as text ("a@x.com, Bob &lt;b@y.com&gt;") or as one address.</summary>
    public class MailAddressCollection
    {
        private MailAddressCollection(InternetAddressList addresses)
        {
            Addresses = addresses;
        }

        internal InternetAddressList Addresses { get; private set; }

        public static implicit operator MailAddressCollection(string text)
        {
            return new MailAddressCollection(InternetAddressList.Parse(text));
        }

        public static implicit operator MailAddressCollection(MailAddress address)
        {
            return new MailAddressCollection(new InternetAddressList { new MailboxAddress(address.DisplayName, address.Address) });
        }
    }
}
