namespace SyteVia.Common.Windows.UI.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A banner panel: shows the address of its advertisement and, when <see cref="ThumbsVisible"/>, like and dislike links.
    /// </summary>
    public class Advertiser : CustomPanel
    {
        #region Private Members

        private readonly LinkLabel _likeLink = new LinkLabel { Text = "Like", AutoSize = true, Visible = false };
        private readonly LinkLabel _dislikeLink = new LinkLabel { Text = "Dislike", AutoSize = true, Visible = false };
        private Uri _advertisementUri;
        private bool _thumbsVisible;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Advertiser"/> class.
        /// </summary>
        public Advertiser()
        {
            _likeLink.Anchor = _dislikeLink.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _likeLink.LinkClicked += (s, e) => AdvertisementLiked?.Invoke(this, EventArgs.Empty);
            _dislikeLink.LinkClicked += (s, e) => AdvertisementDisliked?.Invoke(this, EventArgs.Empty);
            Controls.Add(_likeLink);
            Controls.Add(_dislikeLink);
        }

        #endregion

        #region Events

        public event EventHandler AdvertisementLiked;

        public event EventHandler AdvertisementDisliked;

        #endregion

        #region Properties

        public Size AdvertisementSize { get; set; }

        /// <summary>
        /// Gets or sets the advertisement; its address is shown unless it is about:blank.
        /// </summary>
        public Uri AdvertisementUri
        {
            get { return _advertisementUri; }
            set
            {
                _advertisementUri = value;
                Text = (value == null || value.ToString() == "about:blank") ? string.Empty : value.ToString();
            }
        }

        public TimeSpan RefreshInterval { get; set; }

        public bool ThumbsVisible
        {
            get { return _thumbsVisible; }
            set
            {
                _thumbsVisible = _likeLink.Visible = _dislikeLink.Visible = value;
                _dislikeLink.Location = new Point(Width - _dislikeLink.PreferredWidth - 8, Height - _dislikeLink.PreferredHeight - 4);
                _likeLink.Location = new Point(_dislikeLink.Left - _likeLink.PreferredWidth - 4, _dislikeLink.Top);
            }
        }

        #endregion
    }
}
