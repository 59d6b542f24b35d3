using Synetors.Controls.Description;
